// Stand-in for the Silverlight element model (System.Windows): UIElement, FrameworkElement, the value
// types, styles, templates, resources and the Application. Values are stored; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum FlowDirection { LeftToRight, RightToLeft }
    public enum TextWrapping { NoWrap, Wrap }
    public enum TextAlignment { Center, Left, Right, Justify }
    public enum GridUnitType { Auto, Pixel, Star }
    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2 }
    public enum MessageBoxButton { OK = 0, OKCancel = 1 }

    public struct Point
    {
        public double X { get; set; }
        public double Y { get; set; }
        public Point(double x, double y) : this() { X = x; Y = y; }
        public static bool operator ==(Point a, Point b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Point a, Point b) { return !(a == b); }
        public override bool Equals(object o) { return o is Point && this == (Point)o; }
        public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode(); }
        public override string ToString() { return X + "," + Y; }
    }

    public struct Size
    {
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// A negative width or height is stored as given in this stub, unlike Silverlight, whose
        /// Size constructor throws ArgumentException.
        /// </summary>
        public Size(double width, double height) : this() { Width = width; Height = height; }
    }

    public struct Rect
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// A negative width or height is kept here, unlike Silverlight, where the Rect constructor
        /// throws ArgumentException.
        /// </summary>
        public Rect(double x, double y, double width, double height) : this() { X = x; Y = y; Width = width; Height = height; }
        public Rect(Point location, Size size) : this(location.X, location.Y, size.Width, size.Height) { }
    }

    public struct Thickness
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
        public Thickness(double left, double top, double right, double bottom) : this() { Left = left; Top = top; Right = right; Bottom = bottom; }
    }

    public struct CornerRadius
    {
        public double TopLeft { get; set; }
        /// <summary>
        /// Only TopLeft is kept from the uniform radius; Silverlight's CornerRadius(double) sets
        /// all four corners.
        /// </summary>
        public CornerRadius(double uniform) : this() { TopLeft = uniform; }
    }

    public struct GridLength
    {
        public double Value { get; private set; }
        public GridUnitType GridUnitType { get; private set; }
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel) { }
        public GridLength(double value, GridUnitType type) : this() { Value = value; GridUnitType = type; }
        public static GridLength Auto { get { return new GridLength(1, GridUnitType.Auto); } }
    }

    public struct Duration
    {
        public TimeSpan TimeSpan { get; private set; }
        public bool HasTimeSpan { get; private set; }
        public Duration(TimeSpan timeSpan) : this() { TimeSpan = timeSpan; HasTimeSpan = true; }
        public static implicit operator Duration(TimeSpan timeSpan) { return new Duration(timeSpan); }
        /// <summary>
        /// Automatic and Forever both return the default Duration with HasTimeSpan false, so
        /// nothing tells them apart here; in Silverlight they are two distinct values.
        /// </summary>
        public static Duration Automatic { get { return new Duration(); } }
        public static Duration Forever { get { return new Duration(); } }
    }

    public struct FontWeight
    {
        internal int Weight;
        public override string ToString() { return Weight == 700 ? "Bold" : "Normal"; }
    }

    public static class FontWeights
    {
        public static FontWeight Normal { get { return new FontWeight { Weight = 400 }; } }
        public static FontWeight Bold { get { return new FontWeight { Weight = 700 }; } }
    }

    public struct FontStyle { }

    public class PropertyPath
    {
        public string Path { get; private set; }
        public object[] PathParameters { get; private set; }
        public PropertyPath(string path, params object[] pathParameters) { Path = path; PathParameters = pathParameters; }
        public PropertyPath(object parameter) { PathParameters = new[] { parameter }; Path = parameter is DependencyProperty ? ((DependencyProperty)parameter).Name : Convert.ToString(parameter); }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);
    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; set; }
    }

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public T OldValue { get; private set; }
        public T NewValue { get; private set; }
        public RoutedPropertyChangedEventArgs(T oldValue, T newValue) { OldValue = oldValue; NewValue = newValue; }
    }

    public class SizeChangedEventArgs : RoutedEventArgs
    {
        public Size NewSize { get; internal set; }
        public Size PreviousSize { get; internal set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled) { ExceptionObject = ex; Handled = handled; }
    }

    public class UIElement : DependencyObject
    {
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(UIElement), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty OpacityProperty = DependencyProperty.Register("Opacity", typeof(double), typeof(UIElement), new PropertyMetadata(1.0));
        public static readonly DependencyProperty RenderTransformProperty = DependencyProperty.Register("RenderTransform", typeof(Transform), typeof(UIElement), null);
        public static readonly DependencyProperty RenderTransformOriginProperty = DependencyProperty.Register("RenderTransformOrigin", typeof(Point), typeof(UIElement), null);
        public static readonly DependencyProperty IsHitTestVisibleProperty = DependencyProperty.Register("IsHitTestVisible", typeof(bool), typeof(UIElement), new PropertyMetadata(true));

        public Visibility Visibility { get { return (Visibility)GetValue(VisibilityProperty); } set { SetValue(VisibilityProperty, value); } }
        public double Opacity { get { return (double)GetValue(OpacityProperty); } set { SetValue(OpacityProperty, value); } }
        public Transform RenderTransform { get { return (Transform)GetValue(RenderTransformProperty); } set { SetValue(RenderTransformProperty, value); } }
        public Point RenderTransformOrigin { get { return (Point)GetValue(RenderTransformOriginProperty); } set { SetValue(RenderTransformOriginProperty, value); } }
        public bool IsHitTestVisible { get { return (bool)GetValue(IsHitTestVisibleProperty); } set { SetValue(IsHitTestVisibleProperty, value); } }
        public Brush OpacityMask { get; set; }
        public Geometry Clip { get; set; }
        public Projection Projection { get; set; }
        public CacheMode CacheMode { get; set; }
        public Size RenderSize { get; internal set; }
        public Size DesiredSize { get; internal set; }

        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event EventHandler<GestureEventArgs> Tap;
        public event KeyEventHandler KeyDown;

        /// <summary>
        /// Measure just records the available size as DesiredSize; Silverlight measures the
        /// element's content and can report less.
        /// </summary>
        public void Measure(Size availableSize) { DesiredSize = availableSize; }
        /// <summary>
        /// Arrange only copies the rectangle's size into RenderSize; Silverlight also lays out the
        /// element's children within it.
        /// </summary>
        public void Arrange(Rect finalRect) { RenderSize = new Size(finalRect.Width, finalRect.Height); }

        /// <summary>
        /// Returns an identity transform whatever the two elements' positions, so mapped points
        /// come back unchanged; Silverlight maps between their coordinate spaces.
        /// </summary>
        public GeneralTransform TransformToVisual(UIElement visual) { return new MatrixTransform(); }

        internal void RaiseMouseEnter(MouseEventArgs e) { var h = MouseEnter; if (h != null) h(this, e); }
        internal void RaiseMouseLeave(MouseEventArgs e) { var h = MouseLeave; if (h != null) h(this, e); }
        internal void RaiseMouseLeftButtonDown(MouseButtonEventArgs e) { var h = MouseLeftButtonDown; if (h != null) h(this, e); }
        internal void RaiseMouseLeftButtonUp(MouseButtonEventArgs e) { var h = MouseLeftButtonUp; if (h != null) h(this, e); }
        internal void RaiseTap(GestureEventArgs e) { var h = Tap; if (h != null) h(this, e); }
        internal void RaiseKeyDown(KeyEventArgs e) { var h = KeyDown; if (h != null) h(this, e); }
        internal bool HasMouseHandlers { get { return MouseLeftButtonDown != null || MouseLeftButtonUp != null || Tap != null; } }
    }

    [ContentProperty("Content")]
    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty DataContextProperty = DependencyProperty.Register("DataContext", typeof(object), typeof(FrameworkElement), null);
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty HeightProperty = DependencyProperty.Register("Height", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty StyleProperty = DependencyProperty.Register("Style", typeof(Style), typeof(FrameworkElement), new PropertyMetadata((d, e) => { if (e.NewValue != null) ((Style)e.NewValue).ApplyTo(d); }));
        public static readonly DependencyProperty MarginProperty = DependencyProperty.Register("Margin", typeof(Thickness), typeof(FrameworkElement), null);
        static FrameworkElement() { DataContextProperty.Inherits = true; }

        private ResourceDictionary resources;
        internal Dictionary<string, object> NameScope;
        internal readonly List<BindingExpression> Bindings = new List<BindingExpression>();
        internal DependencyObject TemplatedParent;
        private bool loaded;

        public string Name { get; set; }
        public object Tag { get; set; }
        public DependencyObject Parent { get; internal set; }
        public object DataContext { get { return GetValue(DataContextProperty); } set { SetValue(DataContextProperty, value); } }
        public double Width { get { return (double)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }
        public double Height { get { return (double)GetValue(HeightProperty); } set { SetValue(HeightProperty, value); } }
        /// <summary>
        /// With no Width set, ActualWidth is a fixed 480 (ActualHeight 800), and with one set it is
        /// that Width; Silverlight computes both from layout and gives 0 before the first layout
        /// pass.
        /// </summary>
        public double ActualWidth { get { return double.IsNaN(Width) ? 480 : Width; } }
        public double ActualHeight { get { return double.IsNaN(Height) ? 800 : Height; } }
        public Thickness Margin { get { return (Thickness)GetValue(MarginProperty); } set { SetValue(MarginProperty, value); } }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public FlowDirection FlowDirection { get; set; }
        public Style Style { get { return (Style)GetValue(StyleProperty); } set { SetValue(StyleProperty, value); } }

        public ResourceDictionary Resources
        {
            get { return resources ?? (resources = new ResourceDictionary()); }
            set { resources = value; }
        }
        internal bool HasResources { get { return resources != null; } }

        public event RoutedEventHandler Loaded;
        public event SizeChangedEventHandler SizeChanged;

        internal override DependencyObject InheritanceParent { get { return Parent ?? TemplatedParent; } }

        public object FindName(string name)
        {
            for (DependencyObject e = this; e != null; e = (e as FrameworkElement) != null ? ((FrameworkElement)e).Parent ?? ((FrameworkElement)e).TemplatedParent : null)
            {
                var fe = e as FrameworkElement;
                object found;
                if (fe != null && fe.NameScope != null && fe.NameScope.TryGetValue(name, out found))
                    return found;
            }
            return null;
        }

        public BindingExpressionBase SetBinding(DependencyProperty dp, Binding binding)
        {
            return BindingOperations.SetBinding(this, dp, binding);
        }

        internal override void OnDependencyPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnDependencyPropertyChanged(dp, oldValue, newValue);
            if (dp == DataContextProperty)
                Tree.RefreshBindings(this);
            foreach (var b in Bindings.ToList())
                if (b.TargetProperty == dp) b.OnTargetChanged();
            if ((dp == WidthProperty || dp == HeightProperty) && SizeChanged != null)
                SizeChanged(this, new SizeChangedEventArgs { NewSize = new Size(ActualWidth, ActualHeight) });
        }

        /// <summary>Sets the parent and refreshes the bindings that depend on the inherited DataContext.</summary>
        internal void AttachTo(DependencyObject parent)
        {
            Parent = parent;
            if (parent != null) Tree.RefreshBindings(this);
        }

        /// <summary>A new child of this element: attached here, and loaded when this is loaded.</summary>
        internal void Adopt(object child)
        {
            var fe = child as FrameworkElement;
            if (fe == null) return;
            fe.AttachTo(this);
            if (IsLoaded) Tree.Load(fe);
        }

        internal virtual void OnLoaded()
        {
            if (!loaded)
            {
                loaded = true;
                var h = Loaded;
                if (h != null) h(this, new RoutedEventArgs { OriginalSource = this });
                if (SizeChanged != null)
                    SizeChanged(this, new SizeChangedEventArgs { NewSize = new Size(ActualWidth, ActualHeight) });
            }
        }

        internal virtual IEnumerable<DependencyObject> TreeChildren { get { return Enumerable.Empty<DependencyObject>(); } }

        internal bool IsLoaded { get { return loaded; } }

        public virtual void OnApplyTemplate() { }
    }

    public class Setter
    {
        public object Property { get; set; }
        public object Value { get; set; }
        public Setter() { }
        public Setter(DependencyProperty property, object value) { Property = property; Value = value; }
    }

    [ContentProperty("Setters")]
    public class Style : DependencyObject
    {
        private readonly List<Setter> setters = new List<Setter>();
        public Type TargetType { get; set; }
        public Style BasedOn { get; set; }
        public IList<Setter> Setters { get { return setters; } }
        public Style() { }
        public Style(Type targetType) { TargetType = targetType; }

        internal void ApplyTo(DependencyObject d)
        {
            if (BasedOn != null) BasedOn.ApplyTo(d);
            foreach (var s in setters)
            {
                var name = s.Property is DependencyProperty ? ((DependencyProperty)s.Property).Name : Convert.ToString(s.Property);
                if (name.Contains('.')) name = name.Substring(name.LastIndexOf('.') + 1);
                Xaml.XamlLoader.SetMember(d, name, s.Value, null);
            }
        }
    }

    [ContentProperty("Content")]
    public abstract class FrameworkTemplate : DependencyObject
    {
        internal System.Xml.Linq.XElement Content;
        internal Xaml.XamlContext Context;

        internal FrameworkElement Instantiate(DependencyObject templatedParent)
        {
            if (Content == null) return null;
            return (FrameworkElement)Xaml.XamlLoader.LoadTemplate(this, templatedParent);
        }
    }

    public class DataTemplate : FrameworkTemplate
    {
    }

    public class ControlTemplate : FrameworkTemplate
    {
        public Type TargetType { get; set; }
    }

    public class ItemsPanelTemplate : FrameworkTemplate { }

    public class ResourceDictionary : DependencyObject, IEnumerable
    {
        private readonly Dictionary<object, object> items = new Dictionary<object, object>();
        /// <summary>Where a missing key is looked up next (the phone theme, for the application's resources).</summary>
        internal ResourceDictionary Fallback;
        public ResourceDictionary() { }
        public object this[object key]
        {
            get { object v; return items.TryGetValue(key, out v) ? v : Fallback != null ? Fallback[key] : null; }
            set { items[key] = value; }
        }
        public void Add(object key, object value) { items[key] = value; }
        public bool Contains(object key) { return items.ContainsKey(key); }
        public bool Remove(object key) { return items.Remove(key); }
        public int Count { get { return items.Count; } }
        public IEnumerable<object> Values { get { return items.Values; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        internal bool TryGet(object key, out object value) { return items.TryGetValue(key, out value); }
    }

    public class SilverlightHostSettings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class SilverlightHost
    {
        private readonly SilverlightHostSettings settings = new SilverlightHostSettings();
        public SilverlightHostSettings Settings { get { return settings; } }
    }

    public class Application
    {
        private static Application current;
        private readonly ResourceDictionary resources = new ResourceDictionary();
        private readonly List<object> lifetimeObjects = new List<object>();
        private readonly SilverlightHost host = new SilverlightHost();

        public Application() { current = this; resources.Fallback = ThemeResources.Instance; }

        public static Application Current { get { return current; } }
        public ResourceDictionary Resources { get { return resources; } }
        public IList ApplicationLifetimeObjects { get { return lifetimeObjects; } }
        public SilverlightHost Host { get { return host; } }
        public UIElement RootVisual { get; set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Xaml.XamlLoader.LoadComponent(component, resourceLocator);
        }

        public static System.Windows.Resources.StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var stream = Xaml.XamlLoader.OpenResource(uriResource);
            return stream == null ? null : new System.Windows.Resources.StreamResourceInfo(stream, null);
        }

        /// <summary>Raises UnhandledException; true when a handler marked it handled.</summary>
        internal bool RaiseUnhandledException(Exception ex)
        {
            var h = UnhandledException;
            if (h == null) return false;
            var e = new ApplicationUnhandledExceptionEventArgs(ex, false);
            h(this, e);
            return e.Handled;
        }
    }

    public static class MessageBox
    {
        /// <summary>
        /// Writes the text through PhoneOutput and returns OK at once; Silverlight shows a modal
        /// dialog and waits for the user.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            Microsoft.Phone.PhoneOutput.Show("MessageBox: " + messageBoxText);
            return MessageBoxResult.OK;
        }

        /// <summary>
        /// The button choice is ignored: OK comes back even for OKCancel, where Silverlight lets
        /// the user pick Cancel.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Microsoft.Phone.PhoneOutput.Show("MessageBox: " + caption + ": " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }

    /// <summary>Walks of the element tree: children, bindings, templates and Loaded.</summary>
    internal static class Tree
    {
        internal static IEnumerable<DependencyObject> ChildrenOf(DependencyObject d)
        {
            var fe = d as FrameworkElement;
            return fe == null ? Enumerable.Empty<DependencyObject>() : fe.TreeChildren.Where(c => c != null);
        }

        internal static void RefreshBindings(DependencyObject d)
        {
            var fe = d as FrameworkElement;
            if (fe != null)
                foreach (var b in fe.Bindings.ToList()) b.Refresh();
            foreach (var c in ChildrenOf(d).ToList())
            {
                var cf = c as FrameworkElement;
                if (cf != null && cf.ReadLocalValue(FrameworkElement.DataContextProperty) != DependencyProperty.UnsetValue)
                {
                    foreach (var b in cf.Bindings.ToList())
                        if (b.TargetProperty == FrameworkElement.DataContextProperty) b.Refresh();
                    continue;
                }
                RefreshBindings(c);
            }
        }

        internal static void Load(DependencyObject d)
        {
            var control = d as System.Windows.Controls.Control;
            if (control != null) control.ApplyTemplate();
            var fe = d as FrameworkElement;
            if (fe != null) fe.OnLoaded();
            foreach (var c in ChildrenOf(d).ToList()) Load(c);
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public System.IO.Stream Stream { get; private set; }
        public string ContentType { get; private set; }
        public StreamResourceInfo(System.IO.Stream stream, string contentType) { Stream = stream; ContentType = contentType; }
    }
}

namespace System.Windows.Markup
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public string Name { get; private set; }
        public ContentPropertyAttribute(string name) { Name = name; }
    }

}

namespace System.Windows.Ink { internal class InkNamespace { } }
namespace System.Windows.Automation { internal class AutomationNamespace { } }
namespace System.Windows.Controls.Primitives { internal class PrimitivesNamespace { } }
namespace System.Windows.Interop { internal class InteropNamespace { } }
