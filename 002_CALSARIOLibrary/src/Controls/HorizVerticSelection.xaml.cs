/*
 * Offers a choice between two orientations through two radio buttons, plus two action buttons, and
 * turns their input into events. Dependency property callbacks copy labels, button descriptions
 * and width straight into the named child controls. Radio Checked handlers raise
 * OrientationChanged, and both button clicks go out through one ButtonClick event that carries a
 * different special key. SetActiveOrientation lets the owner select one side from code and
 * optionally disable the other.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CALSARIO.Library.Controls.InputBoard;
using Orientation = CALSARIO.Library.Controls.InputBoard.Orientation;
using SpecialKey = CALSARIO.Library.Controls.VirtualKeyboard.SpecialKey;

namespace CALSARIO.Library.Controls
{
    public partial class HorizVerticSelection : UserControl
    {
        /// <summary>
        /// The callback runs only when the value changes, not for the "HZ" default, so the radio
        /// button keeps its markup content until HorizontalText is set.
        /// </summary>
        public static DependencyProperty HorizontalTextProperty =
            DependencyProperty.Register("HorizontalText", typeof(string), typeof(HorizVerticSelection),
            new PropertyMetadata("HZ", (depObj, e) =>
            {
                (depObj as HorizVerticSelection).horizontalRB.Content = e.NewValue;
            })
        );

        public static DependencyProperty VerticalTextProperty =
            DependencyProperty.Register("VerticalText", typeof(string), typeof(HorizVerticSelection),
            new PropertyMetadata("VC", (depObj, e) =>
            {
                (depObj as HorizVerticSelection).verticalRB.Content = e.NewValue;
            })
        );

        /// <summary>
        /// e.NewValue.ToString() is called directly, so assigning null to HelpText throws a
        /// NullReferenceException inside the callback; SaveWordText behaves the same way.
        /// </summary>
        public static DependencyProperty HelpTextProperty =
         DependencyProperty.Register("HelpText", typeof(string), typeof(HorizVerticSelection),
         new PropertyMetadata("_", (depObj, e) =>
         {
             (depObj as HorizVerticSelection).helpBtn.Description = e.NewValue.ToString();
         })
     );

        public static DependencyProperty SaveWordTextProperty =
         DependencyProperty.Register("SaveWordText", typeof(string), typeof(HorizVerticSelection),
         new PropertyMetadata("_", (depObj, e) =>
         {
             (depObj as HorizVerticSelection).saveWordBtn.Description = e.NewValue.ToString();
         })
     );

        public static DependencyProperty ButtonWidthProperty =
            DependencyProperty.Register("ButtonWidth", typeof(double), typeof(HorizVerticSelection),
            new PropertyMetadata(20.0, (depObj, e) =>
            {
                // One value sizes both action buttons at once; the radio buttons are left
                // untouched.
                var selection = depObj as HorizVerticSelection;
                selection.saveWordBtn.Width = selection.helpBtn.Width = (double)e.NewValue;
            })
        );

        public event EventHandler<HorizontalVerticalSelectionChangedEventArgs> OrientationChanged;
        public event EventHandler<VirtualKeyboardSpecialKeyEventArgs> ButtonClick;
        public HorizVerticSelection()
        {
            InitializeComponent();
        }

        public string HorizontalText
        {
            get { return (string)GetValue(HorizontalTextProperty); }
            set { SetValue(HorizontalTextProperty, value); }
        }

        public string VerticalText
        {
            get { return (string)GetValue(VerticalTextProperty); }
            set { SetValue(VerticalTextProperty, value); }
        }

        public string HelpText
        {
            get { return (string)GetValue(HelpTextProperty); }
            set { SetValue(HelpTextProperty, value); }
        }

        public string SaveWordText
        {
            get { return (string)GetValue(SaveWordTextProperty); }
            set { SetValue(SaveWordTextProperty, value); }
        }

        /// <summary>
        /// Not a dependency property: it reads and writes the save button's enabled flag directly,
        /// so the value lives only on that child control.
        /// </summary>
        public bool SaveWordEnabled
        {
            get
            {
                return saveWordBtn.IsEnabled;
            }
            set
            {
                saveWordBtn.IsEnabled = value;
            }
        }

        public double ButtonWidth
        {
            get { return (double)GetValue(ButtonWidthProperty); }
            set { SetValue(ButtonWidthProperty, value); }
        }

        /// <summary>
        /// Help and save clicks share ButtonClick. A listener tells them apart by the SpecialKey in
        /// the event args: SynonymPlus here, Help below.
        /// </summary>
        private void saveWordBtn_OnClick(object sender, EventArgs e)
        {
            if (ButtonClick != null)
            {
                ButtonClick(this, new VirtualKeyboardSpecialKeyEventArgs(SpecialKey.SynonymPlus));
            }
        }

        private void helpBtn_OnClick(object sender, EventArgs e)
        {
            if (ButtonClick != null)
            {
                ButtonClick(this, new VirtualKeyboardSpecialKeyEventArgs(SpecialKey.Help));
            }
        }

        /// <summary>
        /// Fires on every change to checked, including ones caused by SetActiveOrientation, so
        /// selecting an orientation from code also notifies listeners.
        /// </summary>
        private void horizontalRB_Checked(object sender, RoutedEventArgs e)
        {
            if (OrientationChanged != null)
            {
                OrientationChanged(this, new HorizontalVerticalSelectionChangedEventArgs(Orientation.Horizontal));
            }
        }

        private void verticalRB_Checked(object sender, RoutedEventArgs e)
        {
            if (OrientationChanged != null)
            {
                OrientationChanged(this, new HorizontalVerticalSelectionChangedEventArgs(Orientation.Vertical));
            }
        }

        /// <summary>
        /// Enables the requested radio button before checking it, so a side that was disabled can
        /// still be selected. It then disables or re-enables the other side according to
        /// deactiveOtherOne. Checking a button that was unchecked raises OrientationChanged through
        /// the Checked handler; if it was already checked, no event fires. An orientation value
        /// other than the two handled here changes nothing.
        /// </summary>
        public void SetActiveOrientation(Orientation orientation, bool deactiveOtherOne)
        {
            if (orientation == Orientation.Horizontal)
            {
                if (!horizontalRB.IsEnabled)
                {
                    horizontalRB.IsEnabled = true;
                }

                horizontalRB.IsChecked = true;

                if (deactiveOtherOne)
                {
                    verticalRB.IsEnabled = false;
                }
                else
                {
                    verticalRB.IsEnabled = true;
                }
            }
            else if (orientation == Orientation.Vertical)
            {
                if (!verticalRB.IsEnabled)
                {
                    verticalRB.IsEnabled = true;
                }

                verticalRB.IsChecked = true;

                if (deactiveOtherOne)
                {
                    horizontalRB.IsEnabled = false;
                }
                else
                {
                    horizontalRB.IsEnabled = true;
                }
            }
        }
    }
}
