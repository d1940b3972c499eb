/*
 * A templated control that holds two content elements and switches between them through
 * ActiveContent. OnApplyTemplate picks up the template parts "Grid", "GridTransform1" and
 * "GridTransform2", and each part is optional. A press released on the grid toggles ActiveContent
 * when AllowedToRotateOnClick is true. A change to ActiveContent starts one of the storyboards
 * when both exist. If either storyboard is missing, the change flips VisibilityContent1 and
 * VisibilityContent2 directly instead.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Controls
{
    public class RotateContentControl : Control
    {
        public RotateContentControl()
        {
            // Makes the control take its default style and template from the theme resources keyed
            // by this type.
            this.DefaultStyleKey = typeof(RotateContentControl);
        }

        public UIElement Content1
        {
            get { return (UIElement)GetValue(Content1Property); }
            set { SetValue(Content1Property, value); }
        }

        public static readonly DependencyProperty Content1Property =
            DependencyProperty.Register(
            "Content1",
            typeof(UIElement),
            typeof(RotateContentControl),
            new PropertyMetadata(null));

        public UIElement Content2
        {
            get { return (UIElement)GetValue(Content2Property); }
            set { SetValue(Content2Property, value); }
        }

        public static readonly DependencyProperty Content2Property =
            DependencyProperty.Register(
            "Content2",
            typeof(UIElement),
            typeof(RotateContentControl),
            new PropertyMetadata(null));

        public Visibility VisibilityContent1
        {
            get { return (Visibility)GetValue(VisibilityContent1Property); }
            set { SetValue(VisibilityContent1Property, value); }
        }

        /// <summary>
        /// The defaults Visible and Collapsed match the ActiveContent default of Content1, so
        /// Content1 is the one shown before any switch.
        /// </summary>
        public static readonly DependencyProperty VisibilityContent1Property =
            DependencyProperty.Register(
            "VisibilityContent1",
            typeof(Visibility),
            typeof(RotateContentControl),
            new PropertyMetadata(Visibility.Visible));

        public Visibility VisibilityContent2
        {
            get { return (Visibility)GetValue(VisibilityContent2Property); }
            set { SetValue(VisibilityContent2Property, value); }
        }

        public static readonly DependencyProperty VisibilityContent2Property =
            DependencyProperty.Register(
            "VisibilityContent2",
            typeof(Visibility),
            typeof(RotateContentControl),
            new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Stays null when the template has no "Grid" part, and then tapping never toggles the
        /// content.
        /// </summary>
        private Grid Grid
        {
            get;
            set;
        }

        private Storyboard Storyboard1
        {
            get;
            set;
        }

        private Storyboard Storyboard2
        {
            get;
            set;
        }

        public override void OnApplyTemplate()
        {
            // Each part is looked up separately. A missing or wrongly typed part leaves its
            // property unchanged instead of failing.
            Grid grid = GetTemplateChild("Grid") as Grid;
            if (grid != null)
            {
                Grid = grid;
                Grid.MouseLeftButtonUp += new MouseButtonEventHandler(Grid_MouseLeftButtonUp);
            }

            Storyboard storyboard1 = GetTemplateChild("GridTransform1") as Storyboard;
            if (storyboard1 != null)
            {
                Storyboard1 = storyboard1;
            }

            Storyboard storyboard2 = GetTemplateChild("GridTransform2") as Storyboard;
            if (storyboard2 != null)
            {
                Storyboard2 = storyboard2;
            }         

            base.OnApplyTemplate();
        }

        public VisibleContent ActiveContent
        {
            get { return (VisibleContent)GetValue(ActiveContentProperty); }
            set { SetValue(ActiveContentProperty, value); }
        }

        public static readonly DependencyProperty ActiveContentProperty =
            DependencyProperty.Register(
            "ActiveContent",
            typeof(VisibleContent),
            typeof(RotateContentControl),
            new PropertyMetadata(VisibleContent.Content1, new PropertyChangedCallback(ActiveContentChanged)));

        /// <summary>
        /// Runs whenever ActiveContent changes, whether the change comes from code, a binding or
        /// the grid tap.
        /// </summary>
        private static void ActiveContentChanged(System.Windows.DependencyObject s, System.Windows.DependencyPropertyChangedEventArgs eargs)
        {
            RotateContentControl ctrl = s as RotateContentControl;
            VisibleContent newValue = (VisibleContent)eargs.NewValue;
            VisibleContent oldValue = (VisibleContent)eargs.OldValue;

            // When the value is the same, nothing is animated and no visibility is changed.
            if (newValue == oldValue)
            {
                return;
            }

            // Fallback when either storyboard is missing. For example, switching to Content2 sets
            // VisibilityContent2 to Visible and VisibilityContent1 to Collapsed.
            if (ctrl.Storyboard1 == null || ctrl.Storyboard2 == null)
            {
                if (newValue == VisibleContent.Content1)
                {
                    ctrl.VisibilityContent2 = Visibility.Collapsed;
                    ctrl.VisibilityContent1 = Visibility.Visible;
                }
                else
                {
                    ctrl.VisibilityContent2 = Visibility.Visible;
                    ctrl.VisibilityContent1 = Visibility.Collapsed;
                }
                return;
            }

            // With both storyboards present, returning to Content1 starts GridTransform2 and
            // moving to Content2 starts GridTransform1. In this path the code leaves the
            // Visibility properties unchanged.
            if (newValue == VisibleContent.Content1)
            {
                ctrl.Storyboard2.Begin();
            }
            else
            {
                ctrl.Storyboard1.Begin();
            }
        }

        public Point GridRenderTransformOrigin
        {
            get { return (Point)GetValue(GridRenderTransformOriginProperty); }
            set { SetValue(GridRenderTransformOriginProperty, value); }
        }

        /// <summary>
        /// Relative coordinates, so (0.5, 0.5) is the centre of the grid.
        /// </summary>
        public static readonly DependencyProperty GridRenderTransformOriginProperty =
            DependencyProperty.Register(
            "GridRenderTransformOrigin",
            typeof(Point),
            typeof(RotateContentControl),
            new PropertyMetadata(new Point(0.5, 0.5)));

        public bool AllowedToRotateOnClick
        {
            get { return (bool)GetValue(AllowedToRotateOnClickProperty); }
            set { SetValue(AllowedToRotateOnClickProperty, value); }
        }

        public static readonly DependencyProperty AllowedToRotateOnClickProperty =
            DependencyProperty.Register(
            "AllowedToRotateOnClick",
            typeof(bool),
            typeof(RotateContentControl),
            new PropertyMetadata(true));

        /// <summary>
        /// A toggle: Content1 becomes Content2, and any other value becomes Content1. The resulting
        /// property change then runs ActiveContentChanged.
        /// </summary>
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (AllowedToRotateOnClick)
            {
                if (ActiveContent == VisibleContent.Content1)
                {
                    ActiveContent = VisibleContent.Content2;
                }
                else
                {
                    ActiveContent = VisibleContent.Content1;
                }
            }
        }

        /// <summary>
        /// The two states ActiveContent can take; Content1 is the registered default.
        /// </summary>
        public enum VisibleContent
        {
            Content1,
            Content2
        }
    }
}
