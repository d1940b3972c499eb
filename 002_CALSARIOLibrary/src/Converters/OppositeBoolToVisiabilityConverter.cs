/*
 * Provides two binding converters to Visibility: one hides an element when a bool is true, the
 * other shows it only for a nonzero int.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CALSARIO.Library.Converters
{
    public class OppositeBoolToVisiabilityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// True gives Collapsed; false, null or any non-bool value gives Visible.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                if ((bool)value)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            else
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Visible maps back to false; Collapsed, and any value that is not a Visibility, map to
        /// true.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            if (value is Visibility)
            {
                if ((Visibility)value == Visibility.Visible)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        #endregion
    }

    public class IntNotNullToVisiability : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws for null or for any value that is not a boxed int, such as
            // a long or a string.
            int i = (int)value;
            return !i.Equals(0) ? Visibility.Visible : Visibility.Collapsed;
           
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always returns 0, whatever the visibility.
            return 0;
        }
    }
}
