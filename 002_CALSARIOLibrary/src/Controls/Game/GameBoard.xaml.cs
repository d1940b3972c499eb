/*
 * Hosts game elements on a canvas and turns finger drags into accent-coloured line segments on the
 * same canvas. A drag start stores the touch point. Each drag delta and the drag end add a segment
 * from the stored point to the current one and then move the stored point forward, so one drag
 * leaves a connected polyline. Elements are added at a fixed spot and moved through the two
 * PositionOfElement overloads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using System.Collections.Generic;

namespace CALSARIO.Library.Controls.Game
{
    public partial class GameBoard : UserControl
    {
        /// <summary>
        /// Every segment drawn, in creation order; segments stay on the canvas as well as in this
        /// list.
        /// </summary>
        private List<Line> lines = new List<Line>();
        /// <summary>
        /// Last touch point of the current drag, in this control's coordinates; the next segment
        /// starts here.
        /// </summary>
        private Point startPoint;

        public GameBoard()
        {
            InitializeComponent();
        }

        public void AddElement(GameElementHost gameElement)
        {
            drawingArea.Children.Add(gameElement);
            // New elements always start at left 100, top 100; move them afterwards with
            // PositionOfElement.
            Canvas.SetTop(gameElement, 100);
            Canvas.SetLeft(gameElement, 100);
        }

        public Point PositionOfElement(GameElementHost gameElement)
        {
            return new Point(Canvas.GetLeft(gameElement), Canvas.GetTop(gameElement));
        }

        public void PositionOfElement(GameElementHost gameElement, Point p)
        {
            Canvas.SetLeft(gameElement, p.X);
            Canvas.SetTop(gameElement, p.Y);
        }

        private Line CreateLine(Point p1, Point p2)
        {
            Line line = new Line();
            line.Width = 800;
            line.Height = 480;
            line.Stroke = PhoneResourceBrushes.PhoneAccentBrush;
            line.StrokeThickness = 2;
            line.X1 = p1.X;
            line.X2 = p2.X;
            line.Y1 = p1.Y;
            line.Y2 = p2.Y;
            drawingArea.Children.Add(line);
            lines.Add(line);
            return line;
        }

        #region Gestures

        private void GestureListener_DragStarted(object sender, DragStartedGestureEventArgs e)
        {
            startPoint = e.GetPosition(this);
        }

        private void GestureListener_DragDelta(object sender, DragDeltaGestureEventArgs e)
        {
            Point p = e.GetPosition(this);
            // Skips zero-length segments when the finger has not moved since the last point.
            if (p != startPoint)
            {
                CreateLine(startPoint, p);
                startPoint = p;
            }
        }

        private void GestureListener_DragCompleted(object sender, DragCompletedGestureEventArgs e)
        {
            Point p = e.GetPosition(this);
            if (p != startPoint)
            {
                CreateLine(startPoint, p);
                startPoint = p;
            }
        }

        #endregion
    }
}
