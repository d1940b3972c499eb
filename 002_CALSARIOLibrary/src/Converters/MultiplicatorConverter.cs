/*
 * Multiplies a bound number by a factor given as the converter parameter; the reverse direction
 * always returns zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Globalization;


namespace CALSARIO.Library.Converters
{
    public class MultiplicatorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double inValue;

            // A boxed int cannot be cast straight to double, so ints are unboxed separately; any
            // other type must be a boxed double or the cast throws.
            if (value is int)
                inValue = (int)value;
            else
                inValue = (double)value;

            // The parameter is parsed with the binding culture, so "0.5" under en-US gives 0.5 and
            // a value of 10 becomes 5.0.
            double multipicator = double.Parse(parameter.ToString(), culture);

            return inValue * multipicator;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0d;
        }
    }
}
