/*
 * Moves a host element across a canvas one queued line at a time, with a single reused storyboard
 * that animates Canvas.Left, Canvas.Top and a rotation angle. AddMovingLine enqueues a line and
 * calls MoveOnLine, which takes the next line only while no move is running and builds the
 * animation toward that line's end point. When the storyboard completes, the finished line is
 * removed from the game canvas and the next queued line starts, so lines play in queue order. The
 * queue is locked whenever it is read or changed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using CALSARIO.Library.GameLogic;

namespace CALSARIO.Library.Controls.Game
{
	public class MovableGameElement
	{
		private GameProcessInformation GameProcessInformation { get; set; }
		public double DistanceinPixelPerMillisecond { get; set; }
		public GameElementHost Host { get; set; }

		public MovableGameElement(GameProcessInformation gameProcessInformation, Canvas drawingArea, Point startPosition)
		{
			this.GameProcessInformation = gameProcessInformation;
			this.MovingLine = new Queue<Line>();
			this.LastPosition = startPosition;

			this.Storyboard = new Storyboard();
			this.DoubleAnimationTop = new DoubleAnimation();
			this.DoubleAnimatinoLeft = new DoubleAnimation();
			this.DoubleAnimationRotation = new DoubleAnimation();
			this.Storyboard.Children.Add(this.DoubleAnimationTop);
			this.Storyboard.Children.Add(this.DoubleAnimatinoLeft);
			this.Storyboard.Children.Add(this.DoubleAnimationRotation);
			Storyboard.SetTargetProperty(this.DoubleAnimationTop, new PropertyPath("(Canvas.Top)"));
			Storyboard.SetTargetProperty(this.DoubleAnimatinoLeft, new PropertyPath("(Canvas.Left)"));
			// This path expects the Host's RenderTransform to be a TransformGroup whose first
			// child is a RotateTransform; the storyboard targets the Host, which is set in
			// CreateStoryboardForMovement.
			Storyboard.SetTargetProperty(this.DoubleAnimationRotation, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(RotateTransform.Angle)"));
			this.Storyboard.Completed += Storyboard_Completed;
		}

		private Point MovingVector { get; set; }
		private Point LastPosition { get; set; }
		private Line CurrentLine { get; set; }
		private bool isInMove { get; set; }
		private Storyboard Storyboard { get; set; }
		private DoubleAnimation DoubleAnimationTop { get; set; }
		private DoubleAnimation DoubleAnimatinoLeft { get; set; }
		private DoubleAnimation DoubleAnimationRotation { get; set; }
		public Queue<Line> MovingLine { get; private set; }

		/// <summary>
		/// Without force, a call during a running move does nothing, and the completion handler
		/// picks up the next line later. With force, the running storyboard is stopped, its line is
		/// removed from the canvas and the method restarts with the queue.
		/// </summary>
		public void MoveOnLine(bool force = false)
		{
			if (!this.isInMove)
			{
				lock (this.MovingLine)
				{
					if (this.CurrentLine == null && this.MovingLine.Count > 0)
						this.CurrentLine = this.MovingLine.Dequeue();
				}
				if (this.CurrentLine == null)
					return;
				this.isInMove = true;
				this.CreateStoryboardForMovement();
			}
			else if (force)
			{
				if (this.CurrentLine != null)
					this.GameProcessInformation.GameCanvas.Children.Remove(this.CurrentLine);
				this.Storyboard.Stop();
				this.isInMove = false;
				this.MoveOnLine();
			}
		}

		private void CreateStoryboardForMovement()
		{
			if (this.CurrentLine != null)
			{
				Point p1 = new Point(this.CurrentLine.X1, this.CurrentLine.Y1);
				Point p2 = new Point(this.CurrentLine.X2, this.CurrentLine.Y2);
				double distance = PathHelper.Distance2D(p1, p2);
                // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
				PathHelper.Angle(p1, p2);
				// A zero-length line cannot give a duration, so it is dropped and the next queued
				// line is tried right away.
				if (distance == 0)
				{
					this.CurrentLine = null;
					this.isInMove = false;
					this.MoveOnLine();
					return;
				}

				var top = Canvas.GetTop(Host);
				var left = Canvas.GetLeft(Host);
				double toMoveLeft = this.CurrentLine.X2;
				double toMoveTop = this.CurrentLine.Y2;
				this.DoubleAnimatinoLeft.From = left;
				this.DoubleAnimatinoLeft.To = toMoveLeft;
				this.DoubleAnimationTop.From = top;
				this.DoubleAnimationTop.To = toMoveTop;
				this.DoubleAnimatinoLeft.BeginTime = null;
				this.DoubleAnimationTop.BeginTime = null;
				// For example, a 100 pixel line at 0.5 pixels per millisecond gives 200 ms; the
				// cast to int truncates any fraction.
				double milliseconds = distance / this.DistanceinPixelPerMillisecond;
				var duration = new TimeSpan(0, 0, 0, 0, (int)milliseconds);
				this.DoubleAnimatinoLeft.Duration = duration;
				this.DoubleAnimationTop.Duration = duration;
				this.DoubleAnimationRotation.Duration = duration;
				Storyboard.SetTarget(this.DoubleAnimationTop, this.Host);
				Storyboard.SetTarget(this.DoubleAnimatinoLeft, this.Host);
				Storyboard.SetTarget(this.DoubleAnimationRotation, this.Host);
				this.Storyboard.Begin();
			}

		}

		/// <summary>
		/// Clearing CurrentLine and the move flag before calling MoveOnLine is what lets it dequeue
		/// the next line.
		/// </summary>
		private void Storyboard_Completed(object sender, EventArgs e)
		{
			if (this.CurrentLine != null)
				this.GameProcessInformation.GameCanvas.Children.Remove(this.CurrentLine);
			this.CurrentLine = null;
			this.isInMove = false;
			this.MoveOnLine();
		}

		/// <summary>
		/// The nested lock taken by MoveOnLine works because C# locks are re-entrant on the same
		/// thread. With the queue empty and CurrentLine null, the forced call only stops a running
		/// storyboard and then returns.
		/// </summary>
		public void RemoveMovingLines()
		{
			lock (this.MovingLine)
			{
				foreach (var line in this.MovingLine)
				{
					this.GameProcessInformation.GameCanvas.Children.Remove(line);
				}
				this.MovingLine.Clear(); 
				if (CurrentLine != null)
					this.GameProcessInformation.GameCanvas.Children.Remove(CurrentLine);
				CurrentLine = null;
				this.MoveOnLine(true);
			}
		}

		/// <summary>
		/// The lock is released before MoveOnLine runs; it locks the queue again itself.
		/// </summary>
		public void AddMovingLine(Line line)
		{
			lock (this.MovingLine)
			{
				this.MovingLine.Enqueue(line);
			}
			this.MoveOnLine();
		}
	}
}
