/*
 * A user control that shows a header, up to three optional buttons and a replaceable content area
 * above a covering overlay. Callers set HeaderText and DialogContent, pick buttons with the
 * Show*Button methods, and then call ShowDialog. ShowDialog makes the control visible, shows the
 * overlay and starts the show animation. CloseDialog only collapses the overlay and starts the
 * close animation. The control's own Visibility is set only by ShowDialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Controls
{
    public partial class Dialog : UserControl
    {
        public Dialog()
        {
            InitializeComponent();
            CloseDialogAnimation.Completed += new EventHandler(CloseDialogAnimation_Completed);
            ShowDialogAnimation.Completed += new EventHandler(ShowDialogAnimation_Completed);
            // All three buttons start collapsed. Each Show*Button call reveals only its own
            // button, so a dialog shows exactly the buttons that were requested.
            homeButton.Visibility = okButton.Visibility = cancelButton.Visibility = Visibility.Collapsed;
        }

        public String HeaderText
        {
            get
            {
                return headerText.Text;
            }
            set
            {
                headerText.Text = value;
            }
        }

        /// <summary>
        /// Holds the action from the latest ShowHomeButton call. While it is null, a click on the
        /// home button does nothing.
        /// </summary>
        private Action doOnHomeButtonClick;
        public void ShowHomeButton(Action doOnClick)
        {
            this.doOnHomeButtonClick = doOnClick;
            homeButton.Visibility = Visibility.Visible;
            // Detaching before attaching keeps a single subscription, so repeated ShowHomeButton
            // calls still run the action once per click. A later call replaces the stored action
            // instead of adding another.
            homeButton.Click -= new RoutedEventHandler(homeButton_Click);
            homeButton.Click += new RoutedEventHandler(homeButton_Click);
        }

        private void homeButton_Click(object sender, RoutedEventArgs e)
        {
            if (doOnHomeButtonClick != null)
            {
                doOnHomeButtonClick.Invoke();
            }
        }
        
        private Action doOnOk;
        public void ShowOkButton(Action doOnOk)
        {
            this.doOnOk = doOnOk;
            okButton.Visibility = Visibility.Visible;
            // The same detach-then-attach step as the home button, so calling ShowOkButton twice
            // does not fire doOnOk twice.
            okButton.Click -= new RoutedEventHandler(okButton_Click);
            okButton.Click += new RoutedEventHandler(okButton_Click);
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (doOnOk != null)
            {
                doOnOk.Invoke();
            }
        }

        private Action doOnCancel;
        public void ShowCancelButton(Action doOnCancel)
        {
            this.doOnCancel = doOnCancel;
            cancelButton.Visibility = Visibility.Visible;
            // Prevents duplicate Click subscriptions when ShowCancelButton is called again; only
            // the newest doOnCancel runs.
            cancelButton.Click -= new RoutedEventHandler(cancelButton_Click);
            cancelButton.Click += new RoutedEventHandler(cancelButton_Click);
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (doOnCancel != null)
            {
                doOnCancel.Invoke();
            }
        }

        public void ShowDialog()
        {
            // The control becomes visible before the animation starts, so the show animation plays
            // on a displayed element.
            this.Visibility = Visibility.Visible;
            DisableParent();
            ShowDialogAnimation.Begin();
        }


        private void ShowDialogAnimation_Completed(object sender, EventArgs e)
        {
            
        }

        public void CloseDialog()
        {
            // The overlay is collapsed at once, before the close animation runs.
            EnableParent();
            CloseDialogAnimation.Begin();
        }

        private void CloseDialogAnimation_Completed(object sender, EventArgs e)
        {
        }

        public UIElement DialogContent
        {
            get { return (UIElement)GetValue(DialogContentProperty); }
            set { SetValue(DialogContentProperty, value); }
        }

        /// <summary>
        /// Setting DialogContent replaces everything in contentGrid. The grid is cleared, and then
        /// the new element is added. Setting null leaves the grid empty.
        /// </summary>
        public static readonly DependencyProperty DialogContentProperty =
            DependencyProperty.Register(
            "DialogContent",
            typeof(UIElement),
            typeof(Dialog),
            new PropertyMetadata(new PropertyChangedCallback((depObj, propCh) => 
                {
                    var dialog = depObj as Dialog;
                    var newValue = propCh.NewValue as UIElement;
                    // Clearing first also removes any elements added earlier through
                    // AddToContentGrid.
                    dialog.ClearContentGrid();
                    if (newValue != null)
                    {
                        dialog.AddToContentGrid(newValue);
                    }
                })));

        /// <summary>
        /// Adds without clearing, so elements pile up beside the DialogContent element until the
        /// next DialogContent change clears them.
        /// </summary>
        public void AddToContentGrid(UIElement element)
        {
            this.contentGrid.Children.Add(element);
        }

        public void ClearContentGrid()
        {
            this.contentGrid.Children.Clear();
        }

        /// <summary>
        /// Shows hiderControl. EnableParent collapses it again; the two are paired by ShowDialog
        /// and CloseDialog.
        /// </summary>
        private void DisableParent()
        {
            hiderControl.Visibility = Visibility.Visible;
        }

        private void EnableParent()
        {
            hiderControl.Visibility = Visibility.Collapsed;
        }
    }
}
