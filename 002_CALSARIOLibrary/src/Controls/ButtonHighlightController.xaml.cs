/*
 * Shows a description box for a group of MyButton controls and turns hovering into a click.
 * SetMyButtonCollection wires up the container and the buttons. Entering a button with
 * IsClickInGroupEnabled shows its description text and remembers it as lastActiveButton. Leaving
 * the container clicks the remembered button and hides the box. Entering the container clears the
 * remembered button, so only a button hovered during the current visit can be clicked.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace CALSARIO.Library.Controls
{
  public partial class ButtonHighlightController : UserControl
  {
    private MyButton lastActiveButton;

    public ButtonHighlightController()
    {
      InitializeComponent();
      this.border.Visibility = System.Windows.Visibility.Collapsed;
    }

    private MyButton[] MyButtons { get; set; }
    private System.Windows.UIElement Container { get; set; }

    public void SetMyButtonCollection(System.Windows.UIElement container, params MyButton[] myButtons)
    {
      // Detaches the handlers from the previous container and buttons first, so calling this again
      // leaves only the new set wired.
      if (this.Container != null)
      {
        this.Container.MouseEnter -= new System.Windows.Input.MouseEventHandler(container_MouseEnter);
        this.Container.MouseLeave -= new System.Windows.Input.MouseEventHandler(container_MouseLeave);
      }
      if (this.MyButtons != null)
      {
        foreach (MyButton b in this.MyButtons)
        {
          b.MouseEnter -= new System.Windows.Input.MouseEventHandler(button_MouseEnter);
          b.MouseLeave -= new System.Windows.Input.MouseEventHandler(button_MouseLeave);
          b.OnClick -= new System.EventHandler(button_OnClick);
        }
      }
      this.Container = container;
      this.MyButtons = myButtons;
      foreach (MyButton b in myButtons)
      {
        b.MouseEnter += new System.Windows.Input.MouseEventHandler(button_MouseEnter);
        b.MouseLeave += new System.Windows.Input.MouseEventHandler(button_MouseLeave);
        b.OnClick += new System.EventHandler(button_OnClick);
      }
      container.MouseEnter += new System.Windows.Input.MouseEventHandler(container_MouseEnter);
      container.MouseLeave += new System.Windows.Input.MouseEventHandler(container_MouseLeave);
    }

    private void button_OnClick(object sender, System.EventArgs e)
    {
      // Setting empty text before hiding makes HasValue return false afterwards.
      this.ShowValue(string.Empty);
      this.HideValue();
    }

    public void ShowValue(string val)
    {
      this.border.Visibility = System.Windows.Visibility.Visible;
      this.descText.Text = val;
    }

    public void HideValue()
    {
      this.border.Visibility = System.Windows.Visibility.Collapsed;
    }

    public bool HasValue()
    {
      return !string.IsNullOrEmpty(this.descText.Text);
    }

    private void button_MouseLeave(object sender, MouseEventArgs e)
    {
    }

    private void button_MouseEnter(object sender, MouseEventArgs e)
    {
      MyButton button = sender as MyButton;
      // Hovering a button without group clicking clears the remembered button, so leaving the
      // container after it clicks nothing.
      if (button.IsClickInGroupEnabled)
      {
        this.ShowValue(button.descriptionText.Text);
        lastActiveButton = button;
      }
      else
      {
        lastActiveButton = null;
        this.HideValue();
      }
    }

    private void container_MouseLeave(object sender, MouseEventArgs e)
    {
      // The text is cleared before PerformClick, so HasValue is false while the click runs and
      // after it.
      this.ShowValue(string.Empty);
      if (lastActiveButton != null)
      {
        lastActiveButton.PerformClick();
      }
      this.HideValue();
    }

    private void container_MouseEnter(object sender, MouseEventArgs e)
    {
      lastActiveButton = null;
    }
  }
}
