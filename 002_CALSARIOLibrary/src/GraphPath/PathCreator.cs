/*
 * Turns a series of fractions into a PathFigure of straight line segments, with one point per
 * value placed left to right at a fixed horizontal step. Two overloads work out the step and
 * delegate to the general method. That method can skip zero values and can close the shape down to
 * a baseline at the figure's height.
 */
using System.Windows;
using System.Windows.Media;

namespace CALSARIO.Library.GraphPath
{
    public class PathCreator
    {
        public static PathFigure CreateOpenPathZ(double[] relativeData, double height, double distanceX, bool ignore0D = true, bool closePath = false)
        {
            return CreateOpenPath(relativeData, 0, height, distanceX, ignore0D, closePath);
        }

        public static PathFigure CreateOpenPath(double[] relativeData, double height, double width, bool ignore0D = true, bool closePath = false)
        {
            if (relativeData.Length == 0) return new PathFigure();
            // Divides the width evenly by the count. For example, 3 values across a width of 300
            // give a step of 100 and points at x 0, 100 and 200, so the last point falls short of
            // the right edge.
            return CreateOpenPath(relativeData, 0, height, width / relativeData.Length, ignore0D, closePath);
        }

        public static PathFigure CreateOpenPath(double[] relativeData, double left, double height, double xDistanceBetweenPoints, bool ignore0D = true, bool closePath = false)
        {
            PathFigure pf = new PathFigure();
            Point? endPoint = null;
            Point? startPoint = null;
            double xValue = left;
            foreach (double d in relativeData)
            {
                if (d != 0 || !ignore0D)
                {
                    Point dPoint = new Point(xValue, YValue(d, height));
                    if (startPoint == null)
                    {
                        startPoint = dPoint;
                        pf.StartPoint = startPoint.Value;
                    }
                    else
                    {
                        pf.Segments.Add(Line(dPoint));
                        endPoint = dPoint;
                    }
                }
                // Advances even for skipped zeros, so later points keep their column positions.
                xValue += xDistanceBetweenPoints;
            }

            // Needs at least two drawn points, because only the second point sets endPoint. The
            // shape then drops to the baseline, runs back to the first point's x and returns to
            // the start.
            if (closePath && endPoint.HasValue)
            {
                Point dEndPoint = endPoint.Value;
                Point newEnd1 = new Point(dEndPoint.X, height);
                pf.Segments.Add(Line(newEnd1));
                if (startPoint.HasValue)
                {
                    Point newEnd2 = new Point(startPoint.Value.X, height);
                    pf.Segments.Add(Line(newEnd2));
                    pf.Segments.Add(Line(startPoint.Value));
                }
            }

            return pf;
        }

        private static double YValue(double value, double height)
        {
            // Inverts the axis: 1 maps to the top (0) and 0 to the baseline. With a height of 100,
            // a value of 0.25 gives 75.
            return height - (value * height);
        }

        private static LineSegment Line(Point p1)
        {
            return new LineSegment() { Point = p1 };
        }
    }
}
