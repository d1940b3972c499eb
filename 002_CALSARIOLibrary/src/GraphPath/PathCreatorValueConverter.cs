/*
 * Binding converter that turns a double array into a PathGeometry holding one figure built by
 * PathCreator.CreateOpenPathZ. The parameter must hold three semicolon-separated fields, such as
 * "100;12.5;true": height, horizontal spacing and whether the edge points are connected. A null or
 * non-array value, a missing parameter or a wrong field count yields an empty string instead of
 * geometry.
 */
using System;

using System.Windows.Data;

using System.Windows.Media;



namespace CALSARIO.Library.GraphPath

{

    public class PathCreatorValueConverter:IValueConverter

    {

        #region IValueConverter Members



        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)

        {

            if (value == null)

                return string.Empty;



            var points = value as double[];



            if (points == null)

                return string.Empty;



            if (parameter == null)

                return string.Empty;



            var parms = parameter.ToString().Split(';');



            if (parms.Length != 3)

                return string.Empty;



            // Numbers are parsed with the invariant culture, so "12.5" works in any locale;
            // malformed fields throw instead of yielding an empty result.
            var height = double.Parse(parms[0], System.Globalization.CultureInfo.InvariantCulture);



            var distanceX = double.Parse(parms[1], System.Globalization.CultureInfo.InvariantCulture);



            var isConnect2EdgesPoints = bool.Parse(parms[2]);



            var pf = PathCreator.CreateOpenPathZ(points, height, distanceX, true, isConnect2EdgesPoints);



            var geometry = new PathGeometry();



            geometry.Figures.Add(pf);



            return geometry;           

        }



        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)

        {

            throw new NotImplementedException();

        }



        #endregion

    }

}
