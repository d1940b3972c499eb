/*
 * Binding converter between bool and Visibility: true shows the element and false collapses it.
 * Any value that is not a bool, including null, shows it.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace CALSARIO.Library.Converters
{
    public class BoolToVisiabilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                var inputValue = (bool)value;
                return inputValue ? Visibility.Visible : Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        /// <summary>
        /// Visible gives true and Collapsed gives false; a value that is not a Visibility defaults
        /// to true, matching the forward default.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Visibility)
            {
                var inputVal = (Visibility)value;
                return inputVal == Visibility.Visible;
            }
            return true;
        }
    }
}
