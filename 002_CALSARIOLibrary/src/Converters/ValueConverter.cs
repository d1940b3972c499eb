/*
 * Formats a bound value with the binding parameter appended inside the format item: a parameter of
 * ":N2" builds "{0:N2}", which shows two decimals, and no parameter gives "{0}".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Data;
using System.Globalization;


namespace CALSARIO.Library.Converters
{
    public class ValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Format("{0"+ ((parameter != null) ? parameter.ToString(): string.Empty) +"}", value);

            
        }

        /// <summary>
        /// Returns the value as a string without parsing it back to the source type.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString();

           
        }
    }
}
