using System;
using System.Windows;
using System.Windows.Controls;
using SpecialKey = CALSARIO.Library.Controls.VirtualKeyboard.SpecialKey;

namespace CALSARIO.Library.Controls
{
    public class VirtualKeyboardEventArgs : EventArgs
    {
        public string InputText { get; private set; }
        public EventArgs OriginalEventArgs { get; private set; }

        public VirtualKeyboardEventArgs(string inputText, EventArgs originalEventArgs = null)
        {
            this.InputText = inputText;
            this.OriginalEventArgs = originalEventArgs;
        }
    }

    public class VirtualKeyboardSpecialKeyEventArgs : EventArgs
    {
        /// <summary>
        /// Provides access to the original key event arguments raised by a specialized system keyboard for specific input requirements.
        /// </summary>
        public RoutedEventArgs OriginalEventArgs { get; private set; }

        /// <summary>
        /// Gets the actual pressed special key.
        /// </summary>
        public SpecialKey SpecialKey { get; private set; }

        public VirtualKeyboardSpecialKeyEventArgs(SpecialKey specialKey, RoutedEventArgs originalEventArgs = null)
        {
            OriginalEventArgs = originalEventArgs;
            this.SpecialKey = specialKey;
        }
    }
}
