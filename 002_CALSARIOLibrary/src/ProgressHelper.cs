/*
 * Shows and hides the system tray's indeterminate progress indicator through one shared instance,
 * guarded by a static lock; Hide drops the instance, so the next Show builds a fresh one.
 */
using Microsoft.Phone.Shell;

namespace CALSARIO.Library
{
    /// <summary>
    /// Helper für den Fortschrittsbalken
    /// </summary>
    public static class ProgressHelper
    {
        private static readonly object locker = new object();
        private static ProgressIndicator _progressIndicator;

        /// <summary>
        /// Methode zur Anzeige des Fortschrittsbalkens
        /// </summary>
        public static void Show()
        {
            // Any exception while creating or assigning the indicator is swallowed, so Show never
            // throws.
            try
            {
                lock (locker)
                {
                    if (_progressIndicator == null)
                    {
                        _progressIndicator = new ProgressIndicator();

                        _progressIndicator.IsVisible = true;
                        _progressIndicator.IsIndeterminate = true;
                    }

                    _progressIndicator.IsIndeterminate = true;
                    SystemTray.ProgressIndicator = _progressIndicator;
                }
            }
            catch (System.Exception)
            { }
        }

        /// <summary>
        /// Methode zum Verstecken des Fortschrittsbalkens
        /// </summary>
        public static void Hide()
        {
            lock (locker)
            {
                if (_progressIndicator != null)
                {
                    _progressIndicator.IsIndeterminate = false;
                    _progressIndicator.IsVisible = false;
                    // SystemTray.ProgressIndicator stays assigned to the now invisible instance;
                    // clearing the field only makes the next Show create a new one.
                    _progressIndicator = null;
                }
            }
        }
    }
}
