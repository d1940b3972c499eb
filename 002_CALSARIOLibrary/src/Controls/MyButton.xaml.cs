/*
 * Implements a clickable tile that paints its root with the accent, pressed or disabled brush. It
 * raises OnClick either on mouse press or on release, depending on ClickOnMouseDown. Its enabled
 * state is a private flag separate from the control's built-in one, and each handler checks it
 * before firing or repainting.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CALSARIO.Library.Controls
{
    public partial class MyButton : UserControl
    {
        public static readonly DependencyProperty IsClickInGroupEnabledProperty =
            DependencyProperty.Register("IsClickInGroupEnabled", typeof(bool), typeof(MyButton), new PropertyMetadata(false));

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(MyButton), null);

        public static readonly DependencyProperty ClickOnMouseDownProperty =
            DependencyProperty.Register("ClickOnMouseDown", typeof(bool), typeof(MyButton), new PropertyMetadata(false));

        /// <summary>
        /// Backs the IsEnabled property below, which hides the inherited Control.IsEnabled. Mouse
        /// events still arrive when this is false; the handlers just ignore them.
        /// </summary>
        bool isEnabled;

        public MyButton()
        {
            isEnabled = true;
            InitializeComponent();
            // Makes bindings on descriptionText resolve against this control, for example to
            // Description. No background is painted here, so the background comes from markup
            // until IsEnabled is first set.
            descriptionText.DataContext = this;
        }

        public event EventHandler OnClick;

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
                SetBackgroundColorForEnabled();
            }
        }

        private void SetBackgroundColorForEnabled()
        {
            if (isEnabled)
            {
                LayoutRoot.Background = PhoneResourceBrushes.PhoneAccentBrush;
            }
            else
            {
                LayoutRoot.Background = PhoneResourceBrushes.PhoneDisableBrush;
            }
        }

        public bool IsClickInGroupEnabled
        {
            get { return (bool)GetValue(IsClickInGroupEnabledProperty); }
            set { SetValue(IsClickInGroupEnabledProperty, value); }
        }

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public bool ClickOnMouseDown
        {
            get { return (bool)GetValue(ClickOnMouseDownProperty); }
            set { SetValue(ClickOnMouseDownProperty, value); }
        }

        /// <summary>
        /// Raises OnClick from code whatever ClickOnMouseDown says, but only while the button is
        /// enabled.
        /// </summary>
        public void PerformClick()
        {
            if (isEnabled && OnClick != null)
            {
                OnClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// With ClickOnMouseDown set, the click fires here and the release only restores the color.
        /// Otherwise this handler only shows the pressed brush.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (isEnabled)
            {
                if (ClickOnMouseDown && OnClick != null)
                {
                    OnClick(this, EventArgs.Empty);
                }

                LayoutRoot.Background = PhoneResourceBrushes.PhoneAccentBrushAct;
            }
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isEnabled)
            {
                if (!ClickOnMouseDown && OnClick != null)
                {
                    OnClick(this, EventArgs.Empty);
                }

                LayoutRoot.Background = PhoneResourceBrushes.PhoneAccentBrush;
            }

            // Runs whether or not the button is enabled, so after release the button shows the
            // accent brush when enabled and the disabled brush when not.
            SetBackgroundColorForEnabled();
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (isEnabled)
            {
                LayoutRoot.Background = PhoneResourceBrushes.PhoneAccentBrushAct;
            }
        }

        /// <summary>
        /// Undoes the hover or pressed brush set by MouseEnter or MouseLeftButtonDown and restores
        /// the plain accent brush.
        /// </summary>
        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isEnabled)
            {
                LayoutRoot.Background = PhoneResourceBrushes.PhoneAccentBrush;
            }
        }
    }
}
