/*
 * Converts a binding value to Visibility so that only a non-empty string shows the element.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CALSARIO.Library.Converters
{
    public class StringNullOrEmptyToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Null, the empty string and any non-string value give Collapsed. Whitespace such as " "
        /// counts as non-empty and gives Visible.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return Visibility.Collapsed;

            if (value is string)
            {
                if (string.IsNullOrEmpty((string)value))
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported; converting back throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
