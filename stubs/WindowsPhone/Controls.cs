// Stand-in for the Silverlight controls (System.Windows.Controls and .Primitives): plain element
// classes that keep their values and raise their events; templated controls take their template
// from their assembly's themes/generic.xaml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    public class UIElementCollection : Collection<UIElement>
    {
        private readonly FrameworkElement owner;
        internal UIElementCollection(FrameworkElement owner) { this.owner = owner; }
        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            var fe = item as FrameworkElement;
            if (fe != null) fe.AttachTo(owner);
            if (owner.IsLoaded) Tree.Load(item);
        }
        protected override void RemoveItem(int index)
        {
            var fe = this[index] as FrameworkElement;
            base.RemoveItem(index);
            if (fe != null) fe.Parent = null;
        }
        protected override void ClearItems()
        {
            foreach (var fe in this.OfType<FrameworkElement>()) fe.Parent = null;
            base.ClearItems();
        }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        private readonly UIElementCollection children;
        public Panel() { children = new UIElementCollection(this); }
        public UIElementCollection Children { get { return children; } }
        public Brush Background { get; set; }
        internal override IEnumerable<DependencyObject> TreeChildren { get { return children; } }
    }

    public class RowDefinition : DependencyObject
    {
        public GridLength Height { get; set; }
        /// <summary>
        /// ActualHeight gives back the declared Height.Value rather than a measured height. A
        /// default star row therefore reports 1 here, while Silverlight reports the laid-out pixel
        /// height, which is 0 before layout.
        /// </summary>
        public double ActualHeight { get { return Height.Value; } }
        public RowDefinition() { Height = new GridLength(1, GridUnitType.Star); }
    }

    public class ColumnDefinition : DependencyObject
    {
        public GridLength Width { get; set; }
        /// <summary>
        /// ActualWidth likewise gives Width.Value, so a default star column reports 1 here rather
        /// than its laid-out width.
        /// </summary>
        public double ActualWidth { get { return Width.Value; } }
        public ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star); }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = DependencyProperty.RegisterAttached("Row", typeof(int), typeof(Grid), null);
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.RegisterAttached("Column", typeof(int), typeof(Grid), null);
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.RegisterAttached("RowSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));
        public static readonly DependencyProperty ColumnSpanProperty = DependencyProperty.RegisterAttached("ColumnSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));
        private readonly List<RowDefinition> rows = new List<RowDefinition>();
        private readonly List<ColumnDefinition> columns = new List<ColumnDefinition>();
        public IList<RowDefinition> RowDefinitions { get { return rows; } }
        public IList<ColumnDefinition> ColumnDefinitions { get { return columns; } }
        public static void SetRow(FrameworkElement element, int value) { element.SetValue(RowProperty, value); }
        public static int GetRow(FrameworkElement element) { return (int)element.GetValue(RowProperty); }
        public static void SetColumn(FrameworkElement element, int value) { element.SetValue(ColumnProperty, value); }
        public static int GetColumn(FrameworkElement element) { return (int)element.GetValue(ColumnProperty); }
        public static void SetRowSpan(FrameworkElement element, int value) { element.SetValue(RowSpanProperty, value); }
        public static int GetRowSpan(FrameworkElement element) { return (int)element.GetValue(RowSpanProperty); }
        public static void SetColumnSpan(FrameworkElement element, int value) { element.SetValue(ColumnSpanProperty, value); }
        public static int GetColumnSpan(FrameworkElement element) { return (int)element.GetValue(ColumnSpanProperty); }
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas), null);
        public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas), null);
        public static void SetLeft(UIElement element, double length) { element.SetValue(LeftProperty, length); }
        public static double GetLeft(UIElement element) { return (double)element.GetValue(LeftProperty); }
        public static void SetTop(UIElement element, double length) { element.SetValue(TopProperty, length); }
        public static double GetTop(UIElement element) { return (double)element.GetValue(TopProperty); }
    }

    [ContentProperty("Child")]
    public class Border : FrameworkElement
    {
        private UIElement child;
        public UIElement Child
        {
            get { return child; }
            set { if (child is FrameworkElement) ((FrameworkElement)child).Parent = null; child = value; Adopt(value); }
        }
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public Thickness Padding { get; set; }
        public CornerRadius CornerRadius { get; set; }
        internal override IEnumerable<DependencyObject> TreeChildren { get { return child == null ? Enumerable.Empty<DependencyObject>() : new DependencyObject[] { child }; } }
    }

    [ContentProperty("Text")]
    public class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBlock), new PropertyMetadata(""));
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof(Brush), typeof(TextBlock), null);
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value ?? ""); } }
        public Brush Foreground { get { return (Brush)GetValue(ForegroundProperty); } set { SetValue(ForegroundProperty, value); } }
        public double FontSize { get; set; }
        public FontFamily FontFamily { get; set; }
        public FontWeight FontWeight { get; set; }
        public FontStyle FontStyle { get; set; }
        public TextWrapping TextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public Thickness Padding { get; set; }
    }

    public abstract class Control : FrameworkElement
    {
        /// <summary>
        /// IsEnabled holds only this control's own value here. Setting it false on a parent does
        /// not disable the controls inside it, as it does in Silverlight.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(Control), new PropertyMetadata(true));
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof(Brush), typeof(Control), null);
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register("Background", typeof(Brush), typeof(Control), null);
        public static readonly DependencyProperty TemplateProperty = DependencyProperty.Register("Template", typeof(ControlTemplate), typeof(Control), null);
        private FrameworkElement templateRoot;
        private bool templateApplied;

        public bool IsEnabled { get { return (bool)GetValue(IsEnabledProperty); } set { SetValue(IsEnabledProperty, value); } }
        public Brush Foreground { get { return (Brush)GetValue(ForegroundProperty); } set { SetValue(ForegroundProperty, value); } }
        public Brush Background { get { return (Brush)GetValue(BackgroundProperty); } set { SetValue(BackgroundProperty, value); } }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public Thickness Padding { get; set; }
        public double FontSize { get; set; }
        public FontFamily FontFamily { get; set; }
        public FontWeight FontWeight { get; set; }
        public ControlTemplate Template { get { return (ControlTemplate)GetValue(TemplateProperty); } set { SetValue(TemplateProperty, value); } }
        protected object DefaultStyleKey { get; set; }

        /// <summary>
        /// Focus always succeeds here and only records this control, even when it is disabled,
        /// collapsed or outside any tree. Silverlight returns false when the control cannot take
        /// focus.
        /// </summary>
        public bool Focus()
        {
            FocusManager.SetFocus(this);
            return true;
        }

        /// <summary>Applies the default style from generic.xaml and builds the template; true when built now.</summary>
        public bool ApplyTemplate()
        {
            if (templateApplied) return false;
            var key = DefaultStyleKey as Type;
            if (Template == null && key != null)
            {
                var style = Xaml.XamlLoader.DefaultStyle(key);
                if (style != null) style.ApplyTo(this);
            }
            if (Template == null) return false;
            templateApplied = true;
            templateRoot = Template.Instantiate(this);
            if (templateRoot != null) templateRoot.AttachTo(this);
            OnApplyTemplate();
            return true;
        }

        protected DependencyObject GetTemplateChild(string childName)
        {
            if (templateRoot == null || templateRoot.NameScope == null) return null;
            object found;
            return templateRoot.NameScope.TryGetValue(childName, out found) ? found as DependencyObject : null;
        }

        internal FrameworkElement TemplateRoot { get { return templateRoot; } }

        internal override IEnumerable<DependencyObject> TreeChildren
        {
            get { return templateRoot != null ? new DependencyObject[] { templateRoot } : ContentChildren; }
        }

        internal virtual IEnumerable<DependencyObject> ContentChildren { get { return Enumerable.Empty<DependencyObject>(); } }

    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(ContentControl), null);
        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
        public DataTemplate ContentTemplate { get; set; }

        internal override void OnDependencyPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            if (dp == ContentProperty)
            {
                var old = oldValue as FrameworkElement;
                if (old != null && old.Parent == this) old.Parent = null;
                var fe = newValue as FrameworkElement;
                if (fe != null && TemplateRoot == null) fe.AttachTo(this);
                if (fe != null && IsLoaded) Tree.Load(fe);
                OnContentChanged(oldValue, newValue);
            }
            base.OnDependencyPropertyChanged(dp, oldValue, newValue);
        }

        protected virtual void OnContentChanged(object oldContent, object newContent) { }

        internal override IEnumerable<DependencyObject> ContentChildren
        {
            get { var c = Content as DependencyObject; return c == null ? Enumerable.Empty<DependencyObject>() : new[] { c }; }
        }
    }

    public class UserControl : Control
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(UIElement), typeof(UserControl), null);
        public UIElement Content { get { return (UIElement)GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }

        internal override void OnDependencyPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            if (dp == ContentProperty) Adopt(newValue);
            base.OnDependencyPropertyChanged(dp, oldValue, newValue);
        }

        internal override IEnumerable<DependencyObject> ContentChildren
        {
            get { var c = Content; return c == null ? Enumerable.Empty<DependencyObject>() : new DependencyObject[] { c }; }
        }
    }

    public class ContentPresenter : FrameworkElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(ContentPresenter), null);
        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
        public DataTemplate ContentTemplate { get; set; }
        internal override void OnDependencyPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            if (dp == ContentProperty) Adopt(newValue);
            base.OnDependencyPropertyChanged(dp, oldValue, newValue);
        }
        internal override IEnumerable<DependencyObject> TreeChildren
        {
            get { var c = Content as DependencyObject; return c == null ? Enumerable.Empty<DependencyObject>() : new[] { c }; }
        }
    }

    /// <summary>
    /// ScrollViewer adds nothing to ContentControl here. It has no offsets and no
    /// ScrollToVerticalOffset-style methods, which Silverlight's ScrollViewer provides.
    /// </summary>
    public class ScrollViewer : ContentControl
    {
    }

    public class Page : UserControl
    {
        public System.Windows.Navigation.NavigationService NavigationService { get; internal set; }
        public System.Windows.Navigation.NavigationContext NavigationContext { get; internal set; }
        public string Title { get; set; }
        protected virtual void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e) { }
        protected virtual void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e) { }
        protected virtual void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e) { }
        internal void CallNavigatedTo(System.Windows.Navigation.NavigationEventArgs e) { OnNavigatedTo(e); }
        internal void CallNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e) { OnNavigatedFrom(e); }
        internal void CallNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e) { OnNavigatingFrom(e); }
    }

    public static class FocusManager
    {
        private static object focused;
        public static object GetFocusedElement() { return focused; }
        internal static void SetFocus(object element) { focused = element; }
    }

    public abstract class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;
        protected virtual void OnClick()
        {
            var h = Click;
            if (h != null) h(this, new RoutedEventArgs { OriginalSource = this });
        }
        /// <summary>What the user's tap does.</summary>
        public void PerformClick() { if (IsEnabled) OnClick(); }
    }

    public class Button : ButtonBase { }
    public class ToggleButton : ButtonBase
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ToggleButton), new PropertyMetadata(false));
        public bool? IsChecked { get { return (bool?)GetValue(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }
        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;
        internal override void OnDependencyPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnDependencyPropertyChanged(dp, oldValue, newValue);
            if (dp == IsCheckedProperty)
            {
                // A null IsChecked raises Unchecked here, whereas Silverlight raises Indeterminate
                // for null. This stub also has no three-state cycling: OnToggle only flips between
                // true and false.
                var h = (bool?)newValue == true ? Checked : Unchecked;
                if (h != null) h(this, new RoutedEventArgs { OriginalSource = this });
            }
        }
        protected override void OnClick()
        {
            OnToggle();
            base.OnClick();
        }
        protected virtual void OnToggle() { IsChecked = IsChecked != true; }
    }

    public class CheckBox : ToggleButton { }

    public class RadioButton : ToggleButton
    {
        public string GroupName { get; set; }
        protected override void OnToggle() { IsChecked = true; }
        internal override void OnDependencyPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            var panel = Parent as Panel;
            // Unchecking reaches only RadioButtons that are direct children of the same Panel and
            // have an equal GroupName, null matching null. A button whose parent is not a Panel
            // clears nobody, while Silverlight groups named buttons beyond a single parent.
            if (dp == IsCheckedProperty && (bool?)newValue == true && panel != null)
                foreach (var other in panel.Children.OfType<RadioButton>().Where(r => r != this && r.GroupName == GroupName))
                    other.IsChecked = false;
            base.OnDependencyPropertyChanged(dp, oldValue, newValue);
        }
    }

    public class TextChangedEventArgs : RoutedEventArgs { }
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class TextBox : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBox), new PropertyMetadata(""));
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value ?? ""); } }
        public TextWrapping TextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public InputScope InputScope { get; set; }
        public event TextChangedEventHandler TextChanged;
        internal override void OnDependencyPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnDependencyPropertyChanged(dp, oldValue, newValue);
            if (dp == TextProperty && TextChanged != null) TextChanged(this, new TextChangedEventArgs { OriginalSource = this });
        }
    }

    public class InputScope { }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public IList AddedItems { get; private set; }
        public IList RemovedItems { get; private set; }
        public SelectionChangedEventArgs(IList removedItems, IList addedItems) { RemovedItems = removedItems; AddedItems = addedItems; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class ItemCollection : ObservableCollection<object> { }

    [ContentProperty("Items")]
    public class ItemsControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ItemsControl), null);
        private readonly ItemCollection items = new ItemCollection();
        private readonly List<DependencyObject> generated = new List<DependencyObject>();
        private INotifyCollectionChanged watched;
        private Panel itemsHost;

        /// <summary>
        /// Changes to Items while ItemsSource is set are accepted and then ignored here.
        /// Silverlight throws InvalidOperationException when Items is modified with ItemsSource in
        /// use.
        /// </summary>
        public ItemsControl() { items.CollectionChanged += (s, e) => { if (ItemsSource == null) Regenerate(); }; }

        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public ItemCollection Items { get { return items; } }
        public DataTemplate ItemTemplate { get; set; }
        public string DisplayMemberPath { get; set; }
        public ItemsPanelTemplate ItemsPanel { get; set; }

        internal override void OnDependencyPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnDependencyPropertyChanged(dp, oldValue, newValue);
            if (dp == ItemsSourceProperty)
            {
                if (watched != null) watched.CollectionChanged -= SourceCollectionChanged;
                watched = newValue as INotifyCollectionChanged;
                if (watched != null) watched.CollectionChanged += SourceCollectionChanged;
                Regenerate();
            }
        }

        private void SourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to the source collection rebuilds the element of every item, where
            // Silverlight updates only the items that changed. As a result, element instances and
            // whatever state they hold are replaced on each change.
            if (Dispatcher.CheckAccess()) Regenerate(); else Dispatcher.BeginInvoke(Regenerate);
        }

        /// <summary>The items as the control holds them: ItemsSource, or the inline Items.</summary>
        public IEnumerable<object> ItemsList { get { return ItemsSource != null ? ItemsSource.Cast<object>().ToList() : items.ToList(); } }

        /// <summary>The item whose generated element holds the given element, or this control when none does.</summary>
        internal object ItemOf(DependencyObject d)
        {
            for (; d != null && d != this; d = Microsoft.Phone.HostServices.Parent(d))
            {
                var parent = Microsoft.Phone.HostServices.Parent(d);
                if (parent == this || (itemsHost != null && parent == itemsHost))
                    return ItemsList.Contains(d) ? d : ((FrameworkElement)d).DataContext;
            }
            return this;
        }

        protected virtual DependencyObject ContainerFor(object item, FrameworkElement generated) { return generated; }

        internal void Regenerate()
        {
            foreach (var g in generated.OfType<FrameworkElement>()) g.Parent = null;
            generated.Clear();
            if (ItemsPanel != null && itemsHost == null)
                itemsHost = ItemsPanel.Instantiate(null) as Panel;
            if (itemsHost != null) { itemsHost.Children.Clear(); itemsHost.AttachTo(this); }
            foreach (var item in ItemsList)
            {
                FrameworkElement element;
                if (item is FrameworkElement && ItemTemplate == null)
                    element = (FrameworkElement)item;
                else if (ItemTemplate != null)
                {
                    element = ItemTemplate.Instantiate(null);
                    element.DataContext = item;
                }
                else
                {
                    // A plain data item with no template becomes a bare TextBlock of its
                    // Convert.ToString text. Silverlight would place it in a ContentPresenter
                    // container instead.
                    var text = item;
                    element = new TextBlock { Text = Convert.ToString(text), DataContext = item };
                    if (DisplayMemberPath != null) ((TextBlock)element).SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding(DisplayMemberPath));
                }
                var container = ContainerFor(item, element) ?? element;
                if (itemsHost != null) itemsHost.Children.Add((UIElement)container);
                else
                {
                    var fe = container as FrameworkElement;
                    if (fe != null) fe.AttachTo(this);
                    generated.Add(container);
                }
            }
            if (IsLoaded)
                foreach (var g in generated) Tree.Load(g);
        }

        internal override IEnumerable<DependencyObject> ContentChildren
        {
            get
            {
                if (itemsHost != null) return new DependencyObject[] { itemsHost };
                return generated;
            }
        }

        internal override void OnLoaded()
        {
            if (generated.Count == 0 && itemsHost == null) Regenerate();
            base.OnLoaded();
        }
    }

    public class Selector : ItemsControl
    {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(Selector), null);
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public int SelectedIndex
        {
            get { return ItemsList.ToList().IndexOf(SelectedItem); }
            set { var l = ItemsList.ToList(); SelectedItem = value >= 0 && value < l.Count ? l[value] : null; }
        }
        public event SelectionChangedEventHandler SelectionChanged;
        internal override void OnDependencyPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnDependencyPropertyChanged(dp, oldValue, newValue);
            if (dp == SelectedItemProperty && SelectionChanged != null)
                SelectionChanged(this, new SelectionChangedEventArgs(oldValue == null ? new object[0] : new[] { oldValue }, newValue == null ? new object[0] : new[] { newValue }));
        }
    }

    /// <summary>
    /// ListBox adds nothing to Selector here, so its items get no ListBoxItem containers.
    /// Silverlight wraps each ListBox item in a ListBoxItem.
    /// </summary>
    public class ListBox : Selector
    {
    }

}

namespace System.Windows.Controls.Primitives
{
    [ContentProperty("Child")]
    public class Popup : FrameworkElement
    {
        private static readonly List<Popup> open = new List<Popup>();
        private bool isOpen;
        private UIElement child;
        /// <summary>The open popups, oldest first: the phone shows them over the page.</summary>
        public static IList<Popup> OpenPopups { get { lock (open) return open.ToList(); } }
        public UIElement Child
        {
            get { return child; }
            set { child = value; var fe = value as FrameworkElement; if (fe != null) fe.AttachTo(this); }
        }
        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                if (isOpen == value) return;
                isOpen = value;
                lock (open) { if (value) open.Add(this); else open.Remove(this); }
                if (value && child != null) Tree.Load(child);
            }
        }
        internal override IEnumerable<DependencyObject> TreeChildren { get { return child == null ? Enumerable.Empty<DependencyObject>() : new DependencyObject[] { child }; } }
    }
}
