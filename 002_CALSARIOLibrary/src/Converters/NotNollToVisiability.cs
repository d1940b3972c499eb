/*
 * Binding converter that shows an element when the bound value is non-null; with any parameter
 * other than null or "N" it inverts the test, showing the element only when the value is null.
 * Converting back is not supported and throws.
 */
using System;

using System.Windows;

using System.Windows.Data;



namespace CALSARIO.Library.Converters

{

    public class NotNollToVisiability:IValueConverter

    {

        #region IValueConverter Members



        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)

        {

            // The match is exact on the parameter's text, so "n" or "Y" both select the inverted
            // test.
            if (parameter == null || parameter.ToString() == "N")

            {

                if (value == null)

                {

                    return Visibility.Collapsed;

                }

                else

                {

                    return Visibility.Visible;

                }

            }

            else

            {

                if (value != null)

                {

                    return Visibility.Collapsed;

                }

                else

                {

                    return Visibility.Visible;

                }

            }

        }



        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)

        {

            throw new NotImplementedException();

        }



        #endregion

    }

}
