/*
 * Static helpers for phone feedback: Vibration wraps the default vibrate controller, and
 * ProgressHelper drives one shared progress indicator in the system tray.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Shell;
using CALSARIO.Library;

namespace Master_Line.Logic
{
    public static class Vibration
    {
        private static Microsoft.Devices.VibrateController vibrateController;

        static Vibration()
        {
            vibrateController = Microsoft.Devices.VibrateController.Default;
        }

        /// <summary>
        /// The value is taken as milliseconds; for example, 50 becomes a 50 ms TimeSpan on the
        /// default controller.
        /// </summary>
        public static void StartVibration(int milliseconds)
        {
            vibrateController.Start(TimeSpan.FromMilliseconds(milliseconds));
        }
    }

    public static class ProgressHelper
    {
        private static ProgressIndicator _progressIndicator;

        public static void Show()
        {
            // The indicator is created and attached to the tray only on the first call; later
            // calls reuse it.
            if (_progressIndicator == null)
            {
                _progressIndicator = new ProgressIndicator();
                _progressIndicator.IsVisible = true;


                SystemTray.ProgressIndicator = _progressIndicator;
            }

            _progressIndicator.IsIndeterminate = true;
        }

        /// <summary>
        /// Only stops the indeterminate animation; the indicator stays attached to the tray and
        /// visible.
        /// </summary>
        public static void Hide()
        {
            _progressIndicator.IsIndeterminate = false;
        }
    }
}
