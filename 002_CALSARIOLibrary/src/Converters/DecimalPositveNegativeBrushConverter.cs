/*
 * Picks a green brush for zero or positive decimal values, and a red one for negative values and
 * for anything that is not a decimal, such as null or an int.
 */
using System.Windows.Data;
using System.Windows.Media;
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Globalization;


namespace CALSARIO.Library.Converters
{
    public class DecimalPositveNegativeBrushConverter : IValueConverter
    {
        /// <summary>
        /// Static, so all converter instances hand out the same two brush objects.
        /// </summary>
        private static SolidColorBrush brushPositive = new SolidColorBrush(Colors.Green);
        private static SolidColorBrush brushesNegative = new SolidColorBrush(Colors.Red);
        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is decimal)
            {
                decimal d = (decimal)value;
                if (d < 0)
                    return brushesNegative;
                else
                    return brushPositive;


            }
            return brushesNegative;

        }

        /// <summary>
        /// Returns zero whatever the input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (decimal)0;


        }
    }
}
