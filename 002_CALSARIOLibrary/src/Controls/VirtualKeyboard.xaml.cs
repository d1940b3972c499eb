/*
 * Code-behind for an on-screen keyboard that turns button taps into two events.
 * OnEnterSomethingOnVirtualKeyboard carries the text shown on a character button.
 * OnEnterSpecialKeyOnVirtualKeyboard carries a SpecialKey value for the backspace, synonym, help
 * and navigation buttons. SetLanguage switches between German and English by showing or collapsing
 * sSButton, aeButton, ueButton and oeButton and by swapping the labels of the Y and Z buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Controls
{
    public partial class VirtualKeyboard : UserControl
    {
        public event EventHandler<VirtualKeyboardEventArgs> OnEnterSomethingOnVirtualKeyboard;
        public event EventHandler<VirtualKeyboardSpecialKeyEventArgs> OnEnterSpecialKeyOnVirtualKeyboard;

        public VirtualKeyboard()
        {
            InitializeComponent();
            buttonHightlightController.HideValue();
            // Only the Language property is set here; button visibility and labels stay as defined
            // in the markup until SetLanguage runs.
            Language = InputBoard.Language.German;
        }

        public new InputBoard.Language Language { get; private set; }

        /// <summary>
        /// Sondertasten der Tastaturen und der Wortleiste.
        /// </summary>
        public enum SpecialKey
        {
            Backspace,
            SynonymPlus,
            Help,
            GoLeftOrUp,
            GoRightOrDown
        }

        public void SetLanguage(InputBoard.Language language)
        {
            Language = language;
            if (language == InputBoard.Language.German)
            {
                sSButton.Visibility = Visibility.Visible;
                aeButton.Visibility = ueButton.Visibility = oeButton.Visibility = Visibility.Visible;
                yButton.Description = "Y";
                zButton.Description = "Z";
            }
            else if (language == InputBoard.Language.English)
            {
                sSButton.Visibility = Visibility.Collapsed;
                aeButton.Visibility = ueButton.Visibility = oeButton.Visibility = Visibility.Collapsed;
                // English swaps the two labels, so each of these buttons then sends the other
                // letter.
                yButton.Description = "Z";
                zButton.Description = "Y";
            }
        }

        private void Button_Click(object sender, EventArgs e)
        {
            var btn = sender as MyButton;
            // The sent text is the pressed button's current Description, which is why relabeling Y
            // and Z in SetLanguage changes what they emit.
            string characterValue = btn.Description.ToString();
            if (OnEnterSomethingOnVirtualKeyboard != null)
                OnEnterSomethingOnVirtualKeyboard(sender, new VirtualKeyboardEventArgs(characterValue, e));
        }

        private void backSpace_Click(object sender, RoutedEventArgs e)
        {
            RaiseSpecialKeyEvent(sender, SpecialKey.Backspace, e);
        }

        private void synonymButton_OnClick(object sender, EventArgs e)
        {
            RaiseSpecialKeyEvent(sender, SpecialKey.SynonymPlus);
        }

        private void helpButton_OnClick(object sender, EventArgs e)
        {
            RaiseSpecialKeyEvent(sender, SpecialKey.Help);
        }

        /// <summary>
        /// Public so other code can raise special keys. Only the backspace handler passes on its
        /// RoutedEventArgs; the others send null.
        /// </summary>
        public void RaiseSpecialKeyEvent(object sender, SpecialKey specialKey, RoutedEventArgs e = null)
        {
            if (OnEnterSpecialKeyOnVirtualKeyboard != null)
            {
                OnEnterSpecialKeyOnVirtualKeyboard(sender, new VirtualKeyboardSpecialKeyEventArgs(specialKey, e));
            }
        }

        private void goLeftButton_OnClick(object sender, EventArgs e)
        {
            // Navigation keys report the keyboard itself as sender, not the pressed button.
            RaiseSpecialKeyEvent(this, SpecialKey.GoLeftOrUp);
        }

        private void goRightButton_OnClick(object sender, EventArgs e)
        {
            RaiseSpecialKeyEvent(this, SpecialKey.GoRightOrDown);
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!buttonHightlightController.HasValue())
            {
                buttonHightlightController.HideValue();
            }
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
        }
    }
}
