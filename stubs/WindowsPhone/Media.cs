// Stand-in for Silverlight media, shapes, animation and input (System.Windows.Media, .Shapes,
// .Media.Animation, .Media.Imaging, .Input, .Documents). Values are kept; nothing is drawn. A begun
// Storyboard completes when the dispatcher is pumped: its animations' final values are set, then
// Completed fires.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public static Color FromArgb(byte a, byte r, byte g, byte b) { return new Color { A = a, R = r, G = g, B = b }; }
        public override string ToString() { return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B); }
        public static bool operator ==(Color x, Color y) { return x.A == y.A && x.R == y.R && x.G == y.G && x.B == y.B; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color && (Color)o == this; }
        public override int GetHashCode() { return (A << 24) | (R << 16) | (G << 8) | B; }
    }

    public static class Colors
    {
        public static Color Black { get { return Color.FromArgb(255, 0, 0, 0); } }
        public static Color Blue { get { return Color.FromArgb(255, 0, 0, 255); } }
        public static Color Brown { get { return Color.FromArgb(255, 165, 42, 42); } }
        public static Color Cyan { get { return Color.FromArgb(255, 0, 255, 255); } }
        public static Color DarkGray { get { return Color.FromArgb(255, 169, 169, 169); } }
        public static Color Gray { get { return Color.FromArgb(255, 128, 128, 128); } }
        public static Color Green { get { return Color.FromArgb(255, 0, 128, 0); } }
        public static Color LightGray { get { return Color.FromArgb(255, 211, 211, 211); } }
        public static Color Magenta { get { return Color.FromArgb(255, 255, 0, 255); } }
        public static Color Orange { get { return Color.FromArgb(255, 255, 165, 0); } }
        public static Color Purple { get { return Color.FromArgb(255, 128, 0, 128); } }
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
        public static Color Transparent { get { return Color.FromArgb(0, 255, 255, 255); } }
        public static Color White { get { return Color.FromArgb(255, 255, 255, 255); } }
        public static Color Yellow { get { return Color.FromArgb(255, 255, 255, 0); } }
    }

    public abstract class Brush : DependencyObject
    {
        public double Opacity { get; set; }
        protected Brush() { Opacity = 1; }
    }

    public class SolidColorBrush : Brush
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(SolidColorBrush), null);
        public Color Color { get { return (Color)GetValue(ColorProperty); } set { SetValue(ColorProperty, value); } }
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public override string ToString() { return Color.ToString(); }
    }

    public class GradientStop : DependencyObject
    {
        public Color Color { get; set; }
        public double Offset { get; set; }
    }

    [ContentProperty("GradientStops")]
    public abstract class GradientBrush : Brush
    {
        private readonly List<GradientStop> stops = new List<GradientStop>();
        public IList<GradientStop> GradientStops { get { return stops; } }
    }

    public class LinearGradientBrush : GradientBrush
    {
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
    }

    public enum Stretch { None, Fill, Uniform, UniformToFill }

    public class ImageSource : DependencyObject { }

    public class FontFamily
    {
        public string Source { get; private set; }
        public FontFamily(string familyName) { Source = familyName; }
        public override string ToString() { return Source; }
    }

    public class CacheMode : DependencyObject { }
    public class Projection : DependencyObject { }

    public class PlaneProjection : Projection
    {
        public double RotationX { get; set; }
        public double RotationY { get; set; }
        public double RotationZ { get; set; }
        public double CenterOfRotationX { get; set; }
        public double CenterOfRotationY { get; set; }
    }

    public abstract class GeneralTransform : DependencyObject
    {
        /// <summary>
        /// Returns the point unchanged for every transform, unlike Silverlight, which applies the
        /// transform's matrix.
        /// </summary>
        public Point Transform(Point point) { return point; }
    }

    public abstract class Transform : GeneralTransform { }

    public class MatrixTransform : Transform { }

    public class ScaleTransform : Transform
    {
        public static readonly DependencyProperty ScaleXProperty = DependencyProperty.Register("ScaleX", typeof(double), typeof(ScaleTransform), new PropertyMetadata(1.0));
        public static readonly DependencyProperty ScaleYProperty = DependencyProperty.Register("ScaleY", typeof(double), typeof(ScaleTransform), new PropertyMetadata(1.0));
        public double ScaleX { get { return (double)GetValue(ScaleXProperty); } set { SetValue(ScaleXProperty, value); } }
        public double ScaleY { get { return (double)GetValue(ScaleYProperty); } set { SetValue(ScaleYProperty, value); } }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class RotateTransform : Transform
    {
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(RotateTransform), null);
        public double Angle { get { return (double)GetValue(AngleProperty); } set { SetValue(AngleProperty, value); } }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class TranslateTransform : Transform
    {
        public static readonly DependencyProperty XProperty = DependencyProperty.Register("X", typeof(double), typeof(TranslateTransform), null);
        public static readonly DependencyProperty YProperty = DependencyProperty.Register("Y", typeof(double), typeof(TranslateTransform), null);
        public double X { get { return (double)GetValue(XProperty); } set { SetValue(XProperty, value); } }
        public double Y { get { return (double)GetValue(YProperty); } set { SetValue(YProperty, value); } }
    }

    public class CompositeTransform : Transform
    {
        public static readonly DependencyProperty RotationProperty = DependencyProperty.Register("Rotation", typeof(double), typeof(CompositeTransform), null);
        public double Rotation { get { return (double)GetValue(RotationProperty); } set { SetValue(RotationProperty, value); } }
        public double ScaleX { get; set; }
        public double ScaleY { get; set; }
        public double TranslateX { get; set; }
        public double TranslateY { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
        public double SkewX { get; set; }
        public double SkewY { get; set; }
        public CompositeTransform() { ScaleX = ScaleY = 1; }
    }

    [ContentProperty("Children")]
    public class TransformGroup : Transform
    {
        private readonly List<Transform> children = new List<Transform>();
        public IList<Transform> Children { get { return children; } }
    }

    public abstract class Geometry : DependencyObject { }

    public abstract class PathSegment : DependencyObject { }

    public class LineSegment : PathSegment
    {
        public Point Point { get; set; }
    }

    public class PolyLineSegment : PathSegment
    {
        private readonly List<Point> points = new List<Point>();
        public IList<Point> Points { get { return points; } }
    }

    [ContentProperty("Segments")]
    public class PathFigure : DependencyObject
    {
        private readonly List<PathSegment> segments = new List<PathSegment>();
        public Point StartPoint { get; set; }
        public bool IsClosed { get; set; }
        public IList<PathSegment> Segments { get { return segments; } }
    }

    [ContentProperty("Figures")]
    public class PathGeometry : Geometry
    {
        private readonly List<PathFigure> figures = new List<PathFigure>();
        public IList<PathFigure> Figures { get { return figures; } }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapSource : ImageSource
    {
        public int PixelWidth { get; protected set; }
        public int PixelHeight { get; protected set; }
        /// <summary>
        /// The stream is ignored: nothing is decoded and PixelWidth and PixelHeight keep their
        /// values, where Silverlight reads the image and sets its size.
        /// </summary>
        public void SetSource(System.IO.Stream stream) { }
    }

    public class BitmapImage : BitmapSource
    {
        public Uri UriSource { get; set; }
        public BitmapImage() { }
        /// <summary>
        /// UriSource is only stored; no image is loaded, so PixelWidth and PixelHeight stay 0.
        /// </summary>
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
    }

    public class WriteableBitmap : BitmapSource
    {
        public int[] Pixels { get; private set; }
        public WriteableBitmap(int pixelWidth, int pixelHeight) { PixelWidth = pixelWidth; PixelHeight = pixelHeight; Pixels = new int[pixelWidth * pixelHeight]; }
        /// <summary>
        /// Size comes from the element's Width and Height when set, else its RenderSize, at least 1
        /// by 1 (NaN width with RenderSize 0 gives 1); the transform is ignored and the pixels stay
        /// zero, while Silverlight renders the element.
        /// </summary>
        public WriteableBitmap(UIElement element, Transform transform)
            : this(Math.Max(1, (int)((element as FrameworkElement) != null && !double.IsNaN(((FrameworkElement)element).Width) ? ((FrameworkElement)element).Width : element.RenderSize.Width)),
                   Math.Max(1, (int)((element as FrameworkElement) != null && !double.IsNaN(((FrameworkElement)element).Height) ? ((FrameworkElement)element).Height : element.RenderSize.Height))) { }
        /// <summary>
        /// Render and Invalidate do nothing, so Pixels never shows the element; Silverlight draws
        /// it into the bitmap.
        /// </summary>
        public void Render(UIElement element, Transform transform) { }
        public void Invalidate() { }
    }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public abstract class Shape : FrameworkElement
    {
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(Shape), null);
        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public Stretch Stretch { get; set; }
    }

    public class Rectangle : Shape
    {
        public double RadiusX { get; set; }
        public double RadiusY { get; set; }
    }

    public class Ellipse : Shape { }

    public class Line : Shape
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }

    public class Path : Shape
    {
        public Geometry Data { get; set; }
    }

}

namespace System.Windows.Documents
{
    using System.Windows.Media;

    public abstract class Inline : DependencyObject
    {
        public Brush Foreground { get; set; }
        public FontWeight FontWeight { get; set; }
        public double FontSize { get; set; }
    }

    [ContentProperty("Text")]
    public class Run : Inline
    {
        public string Text { get; set; }
    }

}

namespace System.Windows.Media.Animation
{
    public enum FillBehavior { HoldEnd, Stop }

    public struct RepeatBehavior
    {
        public bool IsForever { get; private set; }
        public static RepeatBehavior Forever { get { return new RepeatBehavior { IsForever = true }; } }
    }

    public struct KeyTime
    {
        public TimeSpan TimeSpan { get; private set; }
        public static KeyTime FromTimeSpan(TimeSpan timeSpan) { return new KeyTime { TimeSpan = timeSpan }; }
        public static implicit operator KeyTime(TimeSpan timeSpan) { return FromTimeSpan(timeSpan); }
    }

    public abstract class Timeline : DependencyObject
    {
        public static readonly DependencyProperty TargetNameProperty = DependencyProperty.RegisterAttached("TargetName", typeof(string), typeof(Storyboard), null);
        public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.RegisterAttached("TargetProperty", typeof(PropertyPath), typeof(Storyboard), null);
        public Duration Duration { get; set; }
        public TimeSpan? BeginTime { get; set; }
        public RepeatBehavior RepeatBehavior { get; set; }
        public FillBehavior FillBehavior { get; set; }
        public event EventHandler Completed;
        internal DependencyObject Target;
        internal void RaiseCompleted() { var h = Completed; if (h != null) h(this, EventArgs.Empty); }
        /// <summary>The value the animation ends on, or UnsetValue.</summary>
        internal virtual object FinalValue { get { return DependencyProperty.UnsetValue; } }

        /// <summary>The value of the latest key frame, or UnsetValue when there is none.</summary>
        internal static object LastFrame<T>(IEnumerable<T> frames, Func<T, KeyTime> time, Func<T, object> value)
        {
            var last = frames.OrderBy(k => time(k).TimeSpan).ToList();
            return last.Count == 0 ? DependencyProperty.UnsetValue : value(last[last.Count - 1]);
        }
    }

    public class DoubleAnimation : Timeline
    {
        /// <summary>
        /// Only To yields a final value; a From-only animation changes nothing on completion, where
        /// Silverlight animates to the base value.
        /// </summary>
        public double? From { get; set; }
        public double? To { get; set; }
        internal override object FinalValue
        {
            get
            {
                if (To.HasValue) return To.Value;
                return DependencyProperty.UnsetValue;
            }
        }
    }

    public abstract class DoubleKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }
        public double Value { get; set; }
    }

    public class EasingDoubleKeyFrame : DoubleKeyFrame
    {
    }

    [ContentProperty("KeyFrames")]
    public class DoubleAnimationUsingKeyFrames : Timeline
    {
        private readonly List<DoubleKeyFrame> keyFrames = new List<DoubleKeyFrame>();
        public IList<DoubleKeyFrame> KeyFrames { get { return keyFrames; } }
        internal override object FinalValue { get { return LastFrame(keyFrames, k => k.KeyTime, k => k.Value); } }
    }

    public abstract class ObjectKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }
        public object Value { get; set; }
    }

    public class DiscreteObjectKeyFrame : ObjectKeyFrame { }

    [ContentProperty("KeyFrames")]
    public class ObjectAnimationUsingKeyFrames : Timeline
    {
        private readonly List<ObjectKeyFrame> keyFrames = new List<ObjectKeyFrame>();
        public IList<ObjectKeyFrame> KeyFrames { get { return keyFrames; } }
        internal override object FinalValue { get { return LastFrame(keyFrames, k => k.KeyTime, k => k.Value); } }
    }

    [ContentProperty("Children")]
    public class Storyboard : Timeline
    {
        private readonly List<Timeline> children = new List<Timeline>();
        /// <summary>The element whose name scope resolves Storyboard.TargetName.</summary>
        internal FrameworkElement Owner;

        public IList<Timeline> Children { get { return children; } }

        public static void SetTarget(Timeline timeline, DependencyObject target) { timeline.Target = target; }
        public static void SetTargetName(Timeline element, string name) { element.SetValue(TargetNameProperty, name); }
        public static string GetTargetName(Timeline element) { return (string)element.GetValue(TargetNameProperty); }
        public static void SetTargetProperty(Timeline element, PropertyPath path) { element.SetValue(TargetPropertyProperty, path); }
        public static PropertyPath GetTargetProperty(Timeline element) { return (PropertyPath)element.GetValue(TargetPropertyProperty); }

        /// <summary>
        /// Begin only queues the storyboard on the dispatcher, and nothing changes until it is
        /// pumped; Duration, BeginTime and easing are ignored, unlike Silverlight, which animates
        /// over time.
        /// </summary>
        public void Begin()
        {
            var d = Deployment.Current.Dispatcher;
            if (!d.Storyboards.Contains(this)) d.Storyboards.Add(this);
        }

        /// <summary>
        /// Stop leaves the final values already set in place; in Silverlight, Stop returns animated
        /// properties to their base values.
        /// </summary>
        public void Stop()
        {
            Deployment.Current.Dispatcher.Storyboards.Remove(this);
            lock (Running) Running.Remove(this);
        }

        /// <summary>Begun storyboards that repeat forever: they keep running until stopped.</summary>
        internal static readonly List<Storyboard> Running = new List<Storyboard>();

        internal bool Animates(DependencyObject target)
        {
            return children.Any(t => (t.Target ?? Resolve(Storyboard.GetTargetName(t))) == target);
        }

        /// <summary>Sets each animation's final value on its target, then raises Completed.</summary>
        internal void Complete()
        {
            // A forever storyboard never sets values or raises Completed; it is only kept in
            // Running until stopped, where Silverlight animates it continuously.
            if (RepeatBehavior.IsForever)
            {
                lock (Running) if (!Running.Contains(this)) Running.Add(this);
                return;
            }
            Apply(this, null, null);
            RaiseCompleted();
        }

        private void Apply(Timeline t, DependencyObject inheritedTarget, PropertyPath inheritedPath)
        {
            var target = t.Target ?? Resolve(Storyboard.GetTargetName(t)) ?? inheritedTarget;
            var path = Storyboard.GetTargetProperty(t) ?? inheritedPath;
            var sb = t as Storyboard;
            if (sb != null)
            {
                foreach (var c in sb.children) Apply(c, target, path);
                if (sb != this && !sb.RepeatBehavior.IsForever) sb.RaiseCompleted();
                return;
            }
            var value = t.FinalValue;
            if (target != null && path != null && value != DependencyProperty.UnsetValue)
                Xaml.XamlLoader.SetPath(target, path.Path, value);
            // FillBehavior is never read, so values stay set even with Stop, where Silverlight
            // lets them revert.
            if (!t.RepeatBehavior.IsForever) t.RaiseCompleted();
        }

        private DependencyObject Resolve(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var owner = Owner ?? Xaml.XamlLoader.OwnerOf(this);
            return owner == null ? null : owner.FindName(name) as DependencyObject;
        }
    }
}

namespace System.Windows.Input
{
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public enum Key
    {
        None = 0, Back = 1, Tab = 2, Enter = 3, Shift = 4, Ctrl = 5, Alt = 6, CapsLock = 7, Escape = 8, Space = 9,
        PageUp = 10, PageDown = 11, End = 12, Home = 13, Left = 14, Up = 15, Right = 16, Down = 17, Insert = 18, Delete = 19,
        D0 = 20, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 30, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Unknown = 255
    }

    public class MouseEventArgs : RoutedEventArgs
    {
        internal Point Position;
        /// <summary>
        /// relativeTo is ignored and the one stored Position is returned, unlike Silverlight, which
        /// gives coordinates relative to that element.
        /// </summary>
        public Point GetPosition(UIElement relativeTo) { return Position; }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public bool Handled { get; set; }
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        public Key Key { get; internal set; }
        public int PlatformKeyCode { get; internal set; }
        public bool Handled { get; set; }
    }

    public class GestureEventArgs : RoutedEventArgs
    {
        internal Point Position;
        public bool Handled { get; set; }
        public Point GetPosition(UIElement relativeTo) { return Position; }
    }

}
