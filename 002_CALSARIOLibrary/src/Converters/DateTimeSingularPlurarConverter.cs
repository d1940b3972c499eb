/*
 * Binding converter that picks the singular or plural word for a time unit. The converter
 * parameter names the unit and the bound integer picks the form. Only exactly 1 gets the singular
 * word, so 0 and negative values get the plural.
 */
using System;
using System.Windows.Data;
using CALSARIO.Library.Languages;

namespace CALSARIO.Library.Converters
{
    public class DateTimeSingularPlurarConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter is upper-cased, so "mo" and "MO" both mean months, while "M" alone
            // means minutes; a null parameter throws.
            string unit = parameter.ToString().ToUpper();
            // The bound value must be a boxed int; a long, double or string value throws an
            // InvalidCastException on this cast.
            int timeValue = (int)value;
            switch (unit)
            {
                case "Y":
                    // Example: value 1 with parameter "y" returns Language.Year, and value 2
                    // returns Language.Years.
                    if (timeValue != 1)
                        return Language.Years;
                    else
                        return Language.Year;
                case "MO":
                    if (timeValue != 1)
                        return Language.Months;
                    else
                        return Language.Month;
                case "W":
                    if (timeValue != 1)
                        return Language.Weeks;
                    else
                        return Language.Week;
                case "D":
                    if (timeValue != 1)
                        return Language.Days;
                    else
                        return Language.Day;
                case "H":
                    if (timeValue != 1)
                        return Language.Hours;
                    else
                        return Language.Hour;
                case "M":
                    if (timeValue != 1)
                        return Language.Minutes;
                    else
                        return Language.Minute;
                case "S":
                    if (timeValue != 1)
                        return Language.Seconds;
                    else
                        return Language.Second;
                // An unknown unit code returns the number itself as text, e.g. parameter "X" with
                // value 5 gives "5".
                default:
                    return timeValue.ToString();
            }
        }

        /// <summary>
        /// One-way only: any binding that writes back through this converter throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
