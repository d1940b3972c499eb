/*
 * Binding converter from a bool to which of RotateContentControl's two contents is shown. Without
 * a converter parameter, true selects Content1; with any parameter the mapping is inverted, so
 * true selects Content2.
 */
using System;
using System.Windows.Data;
using CALSARIO.Library.Controls;


namespace CALSARIO.Library.Converters
{
    public class BoolToRotateControlContent : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
           
            // Any non-null parameter, whatever its value, switches to the inverted mapping; a
            // value that is not a bool throws on the cast.
            if (parameter == null)
            {
                bool isContent1 = (bool)value;
               
                return isContent1 ? RotateContentControl.VisibleContent.Content1 : RotateContentControl.VisibleContent.Content2;
            }
            bool isContent2 = (bool)value;

            return isContent2 ? RotateContentControl.VisibleContent.Content2 : RotateContentControl.VisibleContent.Content1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The reverse direction keys on the enum's numeric value: 0 gives true without a
            // parameter and false with one, and any other value gives the opposite.
            if (parameter == null)
            {
                RotateContentControl.VisibleContent inputValue = (RotateContentControl.VisibleContent)value;
                return ((int)inputValue == 0 ? true : false);
            }
            RotateContentControl.VisibleContent inputValuePara = (RotateContentControl.VisibleContent)value;
            return ((int)inputValuePara == 0 ? false : true);

        }
    }
}
