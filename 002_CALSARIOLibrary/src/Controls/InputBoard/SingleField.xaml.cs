using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace CALSARIO.Library.Controls.InputBoard
{
  public partial class SingleField : UserControl
  {
    private const double StdBorderThickness = 2;
    private const double StdCornerRadius = 5;
    private InputBoardParameter board;

    public SingleField()
    {
      InitializeComponent();
    }

    public SingleField(InputBoardParameter board)
      : this()
    {
      this.board = board;
    }

    public int Col { get; set; }
    public int Row { get; set; }

    public char SetTextValue
    {
      get
      {
        string t = representingText.Text;
        if (t.Length > 0)
        {
          return representingText.Text[0];
        }
        else
        {
          return ' ';
        }
      }
      set
      {
        representingText.Text = value.ToString();
      }
    }

    public void SetBorder(bool enabled, BorderOpenDirection direction)
    {
      switch (direction)
      {
        case BorderOpenDirection.Top:
          this.top.Fill = enabled ? board.BorderWhenFieldIsEnabled : board.BackgroundWhenFieldIsDisabled;
          break;

        case BorderOpenDirection.Down:
          this.bottom.Fill = enabled ? board.BorderWhenFieldIsEnabled : board.BackgroundWhenFieldIsDisabled;
          break;

        case BorderOpenDirection.Left:
          this.left.Fill = enabled ? board.BorderWhenFieldIsEnabled : board.BackgroundWhenFieldIsDisabled;
          break;

        case BorderOpenDirection.Right:
          this.right.Fill = enabled ? board.BorderWhenFieldIsEnabled : board.BackgroundWhenFieldIsDisabled;
          break;
      }
    }

    public enum BorderOpenDirection
    {
      Top,
      Down,
      Left,
      Right
    }

    private bool fieldIsDisabled = false;
    public bool FieldIsDisabled
    {
      get
      {
        return fieldIsDisabled;
      }
      set
      {
        fieldIsDisabled = value;
        if (fieldIsDisabled)
        {
          this.grid.Visibility = Visibility.Collapsed;
        }
        else
        {
          this.grid.Visibility = Visibility.Visible;
        }
      }
    }

    private bool isInputSelected = false;
    public bool IsInputSelected
    {
      get
      {
        return isInputSelected;
      }
      set
      {
        isInputSelected = value;
        if (isInputSelected)
        {
          this.grid.Background = board.BackgroundWhenFieldIsActive;
        }
        if (!isInputSelected)
        {
          IsSelected = isSelected;
        }
      }
    }

    private bool isSelected = false;
    public bool IsSelected
    {
      get
      {
        return isSelected;
      }
      set
      {
        if (!fieldIsDisabled)
        {
          isSelected = value;
          if (isSelected)
          {
            this.grid.Background = board.BackgroundWhenFieldIsSelected;
            this.representingText.Foreground = board.ForegroundWhenFieldIsSelected;
          }
          else
          {
            this.grid.Background = board.BackgroundWhenFieldIsEnabled;
            this.representingText.Foreground = board.Foreground;
            this.isInputSelected = false;
          }
        }
      }
    }

    private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (board.DoWhenClickOnASingleField != null)
      {
        board.DoWhenClickOnASingleField(this.Row, this.Col);
      }
    }
  }

}
