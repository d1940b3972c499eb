/*
 * Two-faced control that shows Content1 or Content2 and flips between them using storyboards taken
 * from its template. Setting VisibleContent, directly or by tapping the template's Grid, runs
 * VisibleContentChanged, which first raises the matching Activating event. Before the template is
 * applied it swaps the two visibility properties at once and raises Activated straight away. After
 * the template is applied it starts the storyboard for the chosen axis instead, and Activated
 * follows on that storyboard's Completed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Controls
{
	public class TwoSideControl : Control, INotifyPropertyChanged
	{
		/// <summary>
		/// Default 350 ms, half of the 700 ms default for VerticalEndKeyTime; this class only
		/// stores the value.
		/// </summary>
		public static readonly DependencyProperty VerticalMidKeyTimeProperty = DependencyProperty.Register("VerticalMidKeyTime", typeof(KeyTime), typeof(TwoSideControl), new PropertyMetadata((KeyTime)new TimeSpan(0, 0, 0, 0, 350)));
		public KeyTime VerticalMidKeyTime
		{
			get { return (KeyTime)GetValue(VerticalMidKeyTimeProperty); }
			set { SetValue(VerticalMidKeyTimeProperty, value); }
		}
		public static readonly DependencyProperty VerticalEndKeyTimeProperty = DependencyProperty.Register("VerticalEndKeyTime", typeof(KeyTime), typeof(TwoSideControl), new PropertyMetadata((KeyTime)new TimeSpan(0, 0, 0, 0, 700)));
		public KeyTime VerticalEndKeyTime
		{
			get { return (KeyTime)GetValue(VerticalEndKeyTimeProperty); }
			set { SetValue(VerticalEndKeyTimeProperty, value); }
		}

		public static readonly DependencyProperty Content1Property = DependencyProperty.Register("Content1", typeof(UIElement), typeof(TwoSideControl), new PropertyMetadata(null));
		public UIElement Content1
		{
			get { return (UIElement)GetValue(Content1Property); }
			set { SetValue(Content1Property, value); }
		}
		public static readonly DependencyProperty Content2Property = DependencyProperty.Register("Content2", typeof(UIElement), typeof(TwoSideControl), new PropertyMetadata(null));
		public UIElement Content2
		{
			get { return (UIElement)GetValue(Content2Property); }
			set { SetValue(Content2Property, value); }
		}
		/// <summary>
		/// Visible by default, which matches VisibleContent's default of Content1, so the first
		/// state is consistent before any change.
		/// </summary>
		public static readonly DependencyProperty VisibilityContent1Property = DependencyProperty.Register("VisibilityContent1", typeof(Visibility), typeof(TwoSideControl), new PropertyMetadata(Visibility.Visible));
		public Visibility VisibilityContent1
		{
			get { return (Visibility)GetValue(VisibilityContent1Property); }
			set { SetValue(VisibilityContent1Property, value); }
		}
		public static readonly DependencyProperty VisibilityContent2Property = DependencyProperty.Register("VisibilityContent2", typeof(Visibility), typeof(TwoSideControl), new PropertyMetadata(Visibility.Collapsed));
		public Visibility VisibilityContent2
		{
			get { return (Visibility)GetValue(VisibilityContent2Property); }
			set { SetValue(VisibilityContent2Property, value); }
		}



		public static readonly DependencyProperty FlipSideModeProperty = DependencyProperty.Register("FlipSideMode", typeof(AnimationType), typeof(TwoSideControl), new PropertyMetadata(AnimationType.Horizontal));
		/// <summary>
		/// The callback runs only when the value changes, so the initial face comes from the
		/// visibility defaults and not from this callback.
		/// </summary>
		public static readonly DependencyProperty VisibleContentProperty = DependencyProperty.Register("VisibleContent", typeof(ActiveContent), typeof(TwoSideControl), new PropertyMetadata(ActiveContent.Content1, VisibleContentChanged));
		/// <summary>
		/// Records that OnApplyTemplate has run; until then the storyboard properties are still
		/// null.
		/// </summary>
		private bool applyTemplateExecuted = false;
		public enum ActiveContent
		{
			/// <summary>
			/// Any value other than Content1, for example (ActiveContent)0, is handled as Content2
			/// by VisibleContentChanged.
			/// </summary>
			Content1 = 10, Content2 = 20
		}

		public enum AnimationType
		{
			Vertical = 10, Horizontal = 20
		}


		public ActiveContent VisibleContent
		{
			get { return (ActiveContent)GetValue(VisibleContentProperty); }
			set { SetValue(VisibleContentProperty, value); }
		}


		public AnimationType FlipSideMode
		{
			get { return (AnimationType)GetValue(FlipSideModeProperty); }
			set { SetValue(FlipSideModeProperty, value); }
		}


		private static void VisibleContentChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eargs)
		{
			ActiveContent isVisible = (ActiveContent)eargs.NewValue;
			ActiveContent wasVisible = (ActiveContent)eargs.OldValue;
			if (isVisible == wasVisible) return;
			TwoSideControl thisControl = sender as TwoSideControl;
			if (isVisible == ActiveContent.Content1)
			{
				if (thisControl.Content1Activating != null) thisControl.Content1Activating(thisControl, EventArgs.Empty);
			}
			else
			{
				if (thisControl.Content2Activating != null) thisControl.Content2Activating(thisControl, EventArgs.Empty);
			}
			// Before the template exists there are no storyboards, so the faces are switched by
			// the visibility properties and Activated is raised at once.
			if (!thisControl.applyTemplateExecuted)
			{
				if (isVisible == ActiveContent.Content1)
				{
					thisControl.VisibilityContent1 = Visibility.Visible;
					thisControl.VisibilityContent2 = Visibility.Collapsed;
				}
				else
				{
					thisControl.VisibilityContent1 = Visibility.Collapsed;
					thisControl.VisibilityContent2 = Visibility.Visible;
				}
				if (isVisible == ActiveContent.Content1)
				{
					if (thisControl.Content1Activated != null) thisControl.Content1Activated(thisControl, EventArgs.Empty);
				}
				else
				{
					if (thisControl.Content2Activated != null) thisControl.Content2Activated(thisControl, EventArgs.Empty);
				}
				return;
			}
			// Storyboards numbered 2 lead to Content1 and those numbered 1 lead to Content2.
			if (isVisible == ActiveContent.Content1)
			{
				switch (thisControl.FlipSideMode)
				{
					case AnimationType.Horizontal:
						thisControl.HorizontalStoryboard2.Begin();
						break;
					case AnimationType.Vertical:
						thisControl.VerticalStoryboard2.Begin();
						break;
					// A FlipSideMode outside the two enum values starts no storyboard, so no
					// Activated event follows the Activating event.
					default:
						break;
				}
			}
			else
			{
				switch (thisControl.FlipSideMode)
				{
					case AnimationType.Horizontal:
						thisControl.HorizontalStoryboard1.Begin();
						break;
					case AnimationType.Vertical:
						thisControl.VerticalStoryboard1.Begin();
						break;
					default:
						break;
				}
			}

		}


		private Storyboard VerticalStoryboard1
		{
			get;
			set;
		}
		private Storyboard VerticalStoryboard2
		{
			get;
			set;
		}
		private Storyboard HorizontalStoryboard1
		{
			get;
			set;
		}
		private Storyboard HorizontalStoryboard2
		{
			get;
			set;
		}
		private Grid Grid
		{
			get;
			set;
		}
		/// <summary>
		/// The template must supply a Grid and all four storyboards under these names; any missing
		/// part throws a NullReferenceException on the next subscription.
		/// </summary>
		public override void OnApplyTemplate()
		{
			this.Grid = this.GetTemplateChild("Grid") as Grid;
			this.Grid.Tap += new EventHandler<GestureEventArgs>(Grid_Tap);
			this.VerticalStoryboard1 = this.GetTemplateChild("VerticalStoryboard1") as Storyboard;
			this.VerticalStoryboard2 = this.GetTemplateChild("VerticalStoryboard2") as Storyboard;
			this.HorizontalStoryboard1 = this.GetTemplateChild("HorizontalStoryboard1") as Storyboard;
			this.HorizontalStoryboard2 = this.GetTemplateChild("HorizontalStoryboard2") as Storyboard;

			// The Completed handlers raise Activated only after the flip animation has finished.
			this.VerticalStoryboard2.Completed += new EventHandler(StorybaordToContent1Completed);
			this.HorizontalStoryboard2.Completed += new EventHandler(StorybaordToContent1Completed);
			this.VerticalStoryboard1.Completed += new EventHandler(StoryboardToContent2Completed);
			this.HorizontalStoryboard1.Completed += new EventHandler(StoryboardToContent2Completed);
			// Set only after all parts are wired, so VisibleContentChanged does not use the
			// animation path while any storyboard is still null.
			this.applyTemplateExecuted = true;
			base.OnApplyTemplate();
		}

		private void StorybaordToContent1Completed(object sender, EventArgs e)
		{
			if (Content1Activated != null) Content1Activated(this, EventArgs.Empty);
		}
		private void StoryboardToContent2Completed(object sender, EventArgs e)
		{
			if (Content2Activated != null) Content2Activated(this, EventArgs.Empty);
		}
		public bool AllowFlipOnTap
		{
			get { return (bool)GetValue(AllowFlipOnTapProperty); }
			set { SetValue(AllowFlipOnTapProperty, value); }
		}

		public static readonly DependencyProperty AllowFlipOnTapProperty = DependencyProperty.Register("AllowFlipOnTap", typeof(bool), typeof(TwoSideControl), new PropertyMetadata(true));
		void Grid_Tap(object sender, GestureEventArgs e)
		{
			// Checking Handled means that, among nested TwoSideControls, only the one whose Grid
			// gets the tap first flips.
			if (AllowFlipOnTap && e.Handled == false)
			{
				if (VisibleContent == ActiveContent.Content1) VisibleContent = ActiveContent.Content2; else VisibleContent = ActiveContent.Content1;
				// Marks the tap as handled so enclosing TwoSideControls that see the same tap do
				// not also flip.
				e.Handled = true;
			}
		}

		public TwoSideControl()
		{
			// Makes the control use the default style registered for TwoSideControl, which
			// supplies the Grid and storyboards that OnApplyTemplate looks up.
			this.DefaultStyleKey = typeof(TwoSideControl);
		}
		#region INotifyPropertyChanged Members
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		protected void NotifyPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
		#endregion
		#region EventHandlers
		public event EventHandler Content1Activating;
		public event EventHandler Content1Activated;
		public event EventHandler Content2Activating;
		public event EventHandler Content2Activated;
		#endregion
	}
}
