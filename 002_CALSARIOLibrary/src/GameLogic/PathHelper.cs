/*
 * Measures and walks polyline paths and works out straight-line distances and direction angles
 * between points. It expects path.Data to be a PathGeometry made only of PolyLineSegments.
 * ExtendedPoint carries a point together with an angle.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CALSARIO.Library.GameLogic
{
	public class PathHelper
	{
		public static double GetPathLength(Path path)
		{
			double lenght = 0;
			Point? lastPoint = null;
			PathGeometry geo = path.Data as PathGeometry;

			// lastPoint carries over across segments and figures, so the jump from one figure's
			// last point to the next figure's first point counts toward the length.
			foreach (PathFigure figure in geo.Figures)
			{
				foreach (PathSegment segment in figure.Segments)
				{
					PolyLineSegment polyLineSegment = segment as PolyLineSegment;
					foreach (Point currentPoint in polyLineSegment.Points)
					{
						if (lastPoint != null)
						{
							double distance = Distance2D(currentPoint, lastPoint.Value);
							lenght += distance;
						}
						lastPoint = currentPoint;
					}
				}
			}
			return lenght;
		}

		public static ExtendedPoint GetPosition(Path path, double length)
		{
			double lenght = 0;
			ExtendedPoint extendedPoint = new ExtendedPoint();

			Point? lastPoint = null;
			PathGeometry geo = path.Data as PathGeometry;

			foreach (PathFigure figure in geo.Figures)
			{
				foreach (PathSegment segment in figure.Segments)
				{
					PolyLineSegment polyLineSegment = segment as PolyLineSegment;
					foreach (Point currentPoint in polyLineSegment.Points)
					{
						if (lastPoint != null)
						{
							double distance = Distance2D(currentPoint, lastPoint.Value);
							lenght += distance;
							// This returns the first vertex at which the running length passes the
							// requested length, without interpolating. For example, with points
							// (0,0), (10,0) and (10,10) and a length of 15, it returns (10,10). It
							// returns null when the length is at or beyond the total.
							if (lenght > length)
							{
								extendedPoint.Point = currentPoint;
                                // The angle is measured from the found point back to the previous
                                // vertex; in the example above, Angle((10,10),(10,0)) gives 270 -
                                // 90 = 180.
                                extendedPoint.Angle =Angle(currentPoint,lastPoint.Value);
								return extendedPoint;
							}
						}
						lastPoint = currentPoint;
					}
				}
			}
			return null;
		}

		public static double Distance2D(Point p1, Point p2)
		{
			return Distance2D(p1.X, p1.Y, p2.X, p2.Y);
		}

		private static double Distance2D(double x1, double y1, double x2, double y2)
		{
			double varPow1 = Math.Pow((x2 - x1), 2);
			double varPow2 = Math.Pow((y2 - y1), 2);
			double summarized = varPow1 + varPow2;
			return Math.Sqrt(summarized);
		}

        public static double Angle(Point p1, Point p2)
        {
            return Angle(p1.X, p1.Y, p2.X, p2.Y);
        }

		/// <summary>
		/// Axis-aligned cases are handled apart to avoid dividing by zero, and the atan result is
		/// shifted into the matching quadrant, so the radian angle lies in [0, 2π). For example,
		/// (0,0) to (1,1) gives π/4, which is 45 degrees.
		/// </summary>
		public static double Angle(double px1, double py1, double px2, double py2)
		{
			double pxRes = px2 - px1;
			double pyRes = py2 - py1;
			double angle = 0.0;
			// Calculate the angle
			if (pxRes == 0.0)
			{
				if (pyRes == 0.0)
					angle = 0.0;
				else if (pyRes > 0.0)
					angle = Math.PI / 2.0;
				else
					angle = Math.PI * 3.0 / 2.0;
			}
			else if (pyRes == 0.0)
			{
				if (pxRes > 0.0)
					angle = 0.0;
				else
					angle = Math.PI;
			}
			else
			{
				if (pxRes < 0.0)
					angle = Math.Atan(pyRes / pxRes) + Math.PI;
				else if (pyRes < 0.0)
					angle = Math.Atan(pyRes / pxRes) + (2 * Math.PI);
				else
					angle = Math.Atan(pyRes / pxRes);
			}
			// Convert to degrees
			angle = angle * 180 / Math.PI;
             // The 90 degree offset moves the range to [-90, 270); in the example above, 45
             // becomes -45.
             angle -= 90;
			return angle;
		}
	}

	/// <summary>
	/// X and Y are read-only shortcuts into Point; only Point and Angle can be set.
	/// </summary>
	public class ExtendedPoint
	{
		public Point Point { get; set; }
		public double Angle { get; set; }

		public double X
		{
			get
			{
				return this.Point.X;
			}
		}

		public double Y
		{
			get
			{
				return this.Point.Y;
			}
		}
	}
}
