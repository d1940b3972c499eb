/*
 * One cell of an input board that shows a single character, with colors and edge fills taken from
 * an InputBoardParameter. Row and Col locate the cell, and a left click reports them through the
 * parameter's DoWhenClickOnASingleField callback. The selection look is layered: IsSelected sets
 * the selected or enabled colors, IsInputSelected paints the active background over them, and
 * FieldIsDisabled hides the content and freezes IsSelected. The parameterless constructor leaves
 * parameter null, so SetBorder, the selection setters and click handling read it only after the
 * parameter constructor has set it.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace CALSARIO.Library.Controls.InputBoard
{
  public partial class SingleField : UserControl
  {
    private const double StdBorderThickness = 2;
    private const double StdCornerRadius = 5;
    private InputBoardParameter parameter;

    public SingleField()
    {
      InitializeComponent();
    }

    public SingleField(InputBoardParameter parameter)
      : this()
    {
      this.parameter = parameter;
    }

    public int Col { get; set; }
    public int Row { get; set; }

    /// <summary>
    /// The getter returns the first character of the text, or BoardController.NonValue when the
    /// text is empty. The setter replaces the whole text with that one character.
    /// </summary>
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
          return BoardController.NonValue;
        }
      }
      set
      {
        representingText.Text = value.ToString();
      }
    }

    /// <summary>
    /// The edge on the given side gets the enabled border brush when enabled, otherwise the
    /// disabled background brush.
    /// </summary>
    public void SetBorder(bool enabled, BorderOpenDirection direction)
    {
      switch (direction)
      {
        case BorderOpenDirection.Top:
          this.top.Fill = enabled ? parameter.BorderWhenFieldIsEnabled : parameter.BackgroundWhenFieldIsDisabled;
          break;

        case BorderOpenDirection.Down:
          this.bottom.Fill = enabled ? parameter.BorderWhenFieldIsEnabled : parameter.BackgroundWhenFieldIsDisabled;
          break;

        case BorderOpenDirection.Left:
          this.left.Fill = enabled ? parameter.BorderWhenFieldIsEnabled : parameter.BackgroundWhenFieldIsDisabled;
          break;

        case BorderOpenDirection.Right:
          this.right.Fill = enabled ? parameter.BorderWhenFieldIsEnabled : parameter.BackgroundWhenFieldIsDisabled;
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
        // Collapsing the grid hides both the character and its background.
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
          this.grid.Background = parameter.BackgroundWhenFieldIsActive;
        }
        // Clearing input selection reapplies IsSelected with its current value to restore the look
        // underneath. For example, a selected field shows the active background while
        // input-selected and the selected background again after.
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
        // While the field is disabled the assignment is ignored and isSelected keeps its old
        // value.
        if (!fieldIsDisabled)
        {
          isSelected = value;
          if (isSelected)
          {
            this.grid.Background = parameter.BackgroundWhenFieldIsSelected;
            this.representingText.Foreground = parameter.ForegroundWhenFieldIsSelected;
          }
          else
          {
            this.grid.Background = parameter.BackgroundWhenFieldIsEnabled;
            this.representingText.Foreground = parameter.Foreground;
            // Deselecting also clears the input flag directly, without going through the
            // IsInputSelected setter.
            this.isInputSelected = false;
          }
        }
      }
    }

    private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (parameter.DoWhenClickOnASingleField != null)
      {
        parameter.DoWhenClickOnASingleField(this.Row, this.Col);
      }
    }
  }

}
