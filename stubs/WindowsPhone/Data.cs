// Stand-in for Silverlight data binding (System.Windows.Data): Binding with Path, Source,
// ElementName, Mode and Converter, evaluated against the DataContext and refreshed on changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace System.Windows.Data
{
    public enum BindingMode { OneWay = 1, OneTime = 2, TwoWay = 3 }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class Binding
    {
        public PropertyPath Path { get; set; }
        public object Source { get; set; }
        public string ElementName { get; set; }
        public BindingMode Mode { get; set; }
        public IValueConverter Converter { get; set; }
        internal bool TemplateBinding;
        internal Dictionary<string, object> NameScope;
        public Binding() { Mode = BindingMode.OneWay; }
        public Binding(string path) : this() { Path = new PropertyPath(path); }
    }

    public class BindingExpressionBase { }

    public class BindingExpression : BindingExpressionBase
    {
        internal FrameworkElement Target;
        internal DependencyObject TargetObject;
        internal DependencyProperty TargetProperty;
        internal PropertyInfo TargetClrProperty;
        internal Binding Binding;
        private object observed;
        private bool updating;

        private object Root()
        {
            if (Binding.Source != null) return Binding.Source;
            if (Binding.TemplateBinding) return Target.TemplatedParent;
            object named;
            if (Binding.ElementName != null && Binding.NameScope != null && Binding.NameScope.TryGetValue(Binding.ElementName, out named)) return named;
            if (Binding.ElementName != null) return Target.FindName(Binding.ElementName);
            if (TargetProperty == FrameworkElement.DataContextProperty)
            {
                var p = Target.Parent as FrameworkElement;
                return p == null ? null : p.DataContext;
            }
            return Target.DataContext;
        }

        private string[] Parts()
        {
            var path = Binding.Path == null ? "" : Binding.Path.Path ?? "";
            return path.Length == 0 || path == "." ? new string[0] : path.Split('.');
        }

        internal void Refresh()
        {
            var src = Root();
            object value = src;
            object owner = null;
            string last = null;
            foreach (var part in Parts())
            {
                if (value == null) break;
                owner = value;
                last = part;
                value = Xaml.XamlLoader.GetMember(value, part);
            }
            Observe(owner, last);
            // The converter parameter is always null here because this stub's Binding has no
            // ConverterParameter, whereas Silverlight passes Binding.ConverterParameter.
            if (Binding.Converter != null)
                value = Binding.Converter.Convert(value, TargetType, null, CultureInfo.CurrentCulture);
            updating = true;
            try
            {
                var converted = Xaml.XamlLoader.ConvertValue(value, TargetType);
                if (TargetProperty != null) TargetObject.SetValue(TargetProperty, converted);
                else TargetClrProperty.SetValue(TargetObject, converted);
            }
            finally { updating = false; }
        }

        private Type TargetType { get { return TargetProperty != null ? TargetProperty.PropertyType : TargetClrProperty.PropertyType; } }

        private void Observe(object owner, string name)
        {
            if (ReferenceEquals(owner, observed)) return;
            var oldInpc = observed as INotifyPropertyChanged;
            if (oldInpc != null) oldInpc.PropertyChanged -= SourceChanged;
            var oldDo = observed as DependencyObject;
            if (oldDo != null) oldDo.DependencyPropertyChanged -= SourceDpChanged;
            observed = owner;
            var inpc = owner as INotifyPropertyChanged;
            if (inpc != null) inpc.PropertyChanged += SourceChanged;
            var dob = owner as DependencyObject;
            if (dob != null) dob.DependencyPropertyChanged += SourceDpChanged;
        }

        private void SourceChanged(object sender, PropertyChangedEventArgs e)
        {
            var parts = Parts();
            if (string.IsNullOrEmpty(e.PropertyName) || parts.Length == 0 || parts.Last() == e.PropertyName)
            {
                // Silverlight throws an invalid cross-thread access error when a source raises
                // PropertyChanged off the UI thread for a bound property. This stub queues the
                // refresh on the dispatcher instead.
                if (Target.Dispatcher.CheckAccess()) Refresh();
                else Target.Dispatcher.BeginInvoke(Refresh);
            }
        }

        private void SourceDpChanged(DependencyObject d, DependencyProperty dp)
        {
            var parts = Parts();
            if (!updating && parts.Length > 0 && parts.Last() == dp.Name) Refresh();
        }

        internal void OnTargetChanged()
        {
            if (updating || Binding.Mode != BindingMode.TwoWay) return;
            var parts = Parts();
            object owner = Root();
            for (int i = 0; i < parts.Length - 1 && owner != null; i++)
                owner = Xaml.XamlLoader.GetMember(owner, parts[i]);
            if (owner == null || parts.Length == 0) return;
            var value = TargetObject.GetValue(TargetProperty);
            if (Binding.Converter != null)
                value = Binding.Converter.ConvertBack(value, typeof(object), null, CultureInfo.CurrentCulture);
            updating = true;
            try { Xaml.XamlLoader.SetMember(owner, parts.Last(), value, null); }
            finally { updating = false; }
        }
    }

    public static class BindingOperations
    {
        public static BindingExpressionBase SetBinding(DependencyObject target, DependencyProperty dp, Binding binding)
        {
            return Attach(target, dp, null, binding);
        }

        internal static BindingExpression Attach(DependencyObject target, DependencyProperty dp, PropertyInfo clr, Binding binding)
        {
            var fe = target as FrameworkElement ?? Xaml.XamlLoader.CurrentElement;
            var expr = new BindingExpression { Target = fe, TargetObject = target, TargetProperty = dp, TargetClrProperty = clr, Binding = binding };
            if (fe != null)
            {
                fe.Bindings.RemoveAll(b => b.TargetObject == target && b.TargetProperty == dp && dp != null);
                fe.Bindings.Add(expr);
                expr.Refresh();
            }
            else if (binding.Source != null) expr.Refresh();
            return expr;
        }
    }
}
