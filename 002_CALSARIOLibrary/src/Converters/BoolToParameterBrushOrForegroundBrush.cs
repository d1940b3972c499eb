/*
 * Turns a bool into a brush for bindings. True gives the brush passed as the converter parameter,
 * or the phone accent brush when the parameter is not a brush. False, or any value that is not a
 * bool, gives the phone foreground brush.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace CALSARIO.Library.Converters
{
    public class BoolToParameterBrushOrForegroundBrush : IValueConverter  
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                if ((bool)value)
                {
                    if (parameter!=null && parameter is Brush)
                    {
                        return parameter;
                    }
                    return PhoneResourceBrushes.PhoneAccentBrush;
                }
                else
                {
                    return PhoneResourceBrushes.PhoneForegroundBrush; 
                }
            }
            return PhoneResourceBrushes.PhoneForegroundBrush; 
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value!=null && value is Brush)
            {
                // Compares by reference, so only the accent brush instance or the parameter object
                // itself maps back to true, and any other brush gives false.
                if (value == PhoneResourceBrushes.PhoneAccentBrush 
                || (parameter!=null && value==parameter))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }
}
