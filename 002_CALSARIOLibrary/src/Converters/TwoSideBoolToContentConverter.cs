using System;
using System.Windows.Data;
using CALSARIO.Library.Controls;

namespace CALSARIO.Library.Converters
{
    public class TwoSideBoolToContentConverter : IValueConverter
    {
        /// <summary>
        /// Konvertiert true zu Content2 und false zu Content1.
        /// Wird Parameter verwendet, wird true und false vertauscht.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                bool boolValue = (bool)value;
                if (parameter == null)
                {
                    if (boolValue == false)
                        return TwoSideControl.ActiveContent.Content1;
                    else
                        return TwoSideControl.ActiveContent.Content2;
                }
                else
                {
                    if (boolValue == false)
                        return TwoSideControl.ActiveContent.Content2;
                    else
                        return TwoSideControl.ActiveContent.Content1;
                }
            }
            return TwoSideControl.ActiveContent.Content1;
        }

        /// <summary>
        /// Konvertiert Content2 in true und Content1 in false.
        /// Wird ein Parameter benutzt werden true und false vertauscht.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is TwoSideControl.ActiveContent)
            {
                TwoSideControl.ActiveContent itemValue = (TwoSideControl.ActiveContent)value;
                if (parameter == null)
                {
                    if (itemValue == TwoSideControl.ActiveContent.Content1)
                        return false;
                    else
                        return true;
                }
                else
                {
                    if (itemValue == TwoSideControl.ActiveContent.Content1)
                        return true;
                    else
                        return false;
                }
            }
            return false;
        }
    }
}
