/*
 * Base page whose ShowProgress and HideProgress overloads drive one status-bar progress indicator.
 * The indicator is held in a static field, so every page derived from this class shares it. The
 * first ShowProgress call creates it, later calls reuse it and reassign it to
 * SystemTray.ProgressIndicator, and HideProgress hides it and drops the reference, so the next
 * show builds a fresh one. The navigation overrides only forward to the base class.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace CALSARIO.Library.Page
{
    public class CALSARIOPageBase : PhoneApplicationPage
    {

        /// <summary>
        /// Static, so one indicator instance is shared by all pages of this type rather than owned
        /// by a single page.
        /// </summary>
        private static ProgressIndicator progressIndicator = null;
        /// <summary>
        /// Set true by each ShowProgress and false by HideProgress; it is read only through the
        /// private property below.
        /// </summary>
        private static bool progressIndicatorActive = false;

        public CALSARIOPageBase()
        {
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            base.OnBackKeyPress(e);
        }

        #region ProgressIndicator

        private static bool ProgressIndicatorActive
        {
            get
            {
                return progressIndicatorActive;
            }
            set
            {
                progressIndicatorActive = value;
            }
        }

        public void ShowProgress(string text, double progress)
        {
            if (progressIndicator == null)
            {
                ProgressIndicatorActive = true;
                progressIndicator = new ProgressIndicator();
                progressIndicator.Text = text;
                progressIndicator.Value = progress;
                progressIndicator.IsIndeterminate = true;   // Always use Indeterminate, non-Indeterminate looks strange
                progressIndicator.IsVisible = true;
                // The indicator is assigned to the system tray each time, not only when created,
                // so whichever page is current when ShowProgress runs displays it.
                SystemTray.ProgressIndicator = progressIndicator;
            }
            else
            {
                ProgressIndicatorActive = true;
                // The reused indicator keeps the IsIndeterminate value it was created with.
                progressIndicator.Value = progress;
                // On reuse, a null text keeps the previous label, whereas on first creation null
                // is assigned as given.
                if (text != null)
                    progressIndicator.Text = text;
                SystemTray.ProgressIndicator = progressIndicator;
            }
        }

        public void ShowProgress(string text)      // Can only show indeterminate                  
        {
            if (progressIndicator == null)
            {
                ProgressIndicatorActive = true;
                progressIndicator = new ProgressIndicator();
                progressIndicator.Text = text;
                progressIndicator.IsVisible = true;
                progressIndicator.IsIndeterminate = true;
                SystemTray.ProgressIndicator = progressIndicator;
            }
            else
            {
                ProgressIndicatorActive = true;
                // Unlike the two-argument overload, this assigns the text even when it is null.
                progressIndicator.Text = text;
                SystemTray.ProgressIndicator = progressIndicator;
            }

        }

        public void ShowProgress()      // Can only show indeterminate                  
        {
            if (progressIndicator == null)
            {
                ProgressIndicatorActive = true;
                progressIndicator = new ProgressIndicator();

                progressIndicator.IsVisible = true;
                progressIndicator.IsIndeterminate = true;
                SystemTray.ProgressIndicator = progressIndicator;
            }
            else
            {
                ProgressIndicatorActive = true;

                // Reuse leaves the current text and value untouched.
                SystemTray.ProgressIndicator = progressIndicator;
            }
        }

        public void HideProgress()
        {
            ProgressIndicatorActive = false;

            if (progressIndicator != null)
            {
                progressIndicator.IsIndeterminate = false;
                progressIndicator.IsVisible = false;
                // The hidden indicator may still be assigned to the system tray, but dropping the
                // reference makes the next ShowProgress create a new one with fresh settings.
                progressIndicator = null;
            }
        }
        #endregion
    }
}
