/*
 * Turns a bound value into Visibility: a non-zero int, true, or any other non-null object gives
 * Visible, and zero, false or null gives Collapsed. A string parameter equal to O, in either case,
 * inverts every result. ConvertBack throws NotSupportedException, so only one-way bindings can use
 * this converter.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CALSARIO.Library.Converters
{
    /// <summary>
    /// Konvertiert Bool, Int und Null in die Sichtbarkeitswerte.
    /// Wird der Paramter O angegeben erfolgt die Anzeige nur wenn das Objekt o.g. Bedingung nicht erfüllt. 
    /// </summary>
    public class BoolIntNullVisiabilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool revers = parameter != null && parameter is string && ((string)parameter).ToUpper() == "O";

            // The int and bool checks come before the null check. Other numeric types, such as a
            // boxed long 0, are not int and fall through to the null test, giving Visible.
            if (value is int)
                if (revers)
                    return ((int)value != 0 ? Visibility.Collapsed : Visibility.Visible);
                else
                    return ((int)value != 0 ? Visibility.Visible : Visibility.Collapsed);

            if (value is bool)
                if (revers)
                    return ((bool)value ? Visibility.Collapsed : Visibility.Visible);
                else
                    return ((bool)value ? Visibility.Visible : Visibility.Collapsed);
            
            if (revers)
                return value != null ? Visibility.Collapsed : Visibility.Visible;
            else
                return value != null ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
