// Stand-in for the Silverlight XAML runtime loader (Application.LoadComponent and what it needs):
// builds the element tree of an embedded .xaml into its component, plainly, with only the XAML
// features the project's files use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows.Xaml
{
    internal class XamlContext
    {
        public object Root;
        public Assembly Assembly;
        public Dictionary<string, object> NameScope = new Dictionary<string, object>();
        public FrameworkElement ScopeRoot;
        public List<object> Stack = new List<object>();
        public List<object> Outer = new List<object>();
        public DependencyObject TemplatedParent;

        public XamlContext Capture()
        {
            return new XamlContext { Root = Root, Assembly = Assembly, Outer = Stack.Concat(Outer.AsEnumerable().Reverse()).Reverse().ToList(), ScopeRoot = ScopeRoot };
        }
    }

    public static class XamlLoader
    {
        private const string PresentationNs = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private const string XNs = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] DefaultNamespaces =
        {
            "System.Windows.Controls", "System.Windows", "System.Windows.Shapes", "System.Windows.Media",
            "System.Windows.Media.Animation", "System.Windows.Media.Imaging", "System.Windows.Documents",
            "System.Windows.Controls.Primitives", "System.Windows.Data"
        };
        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        private static readonly Dictionary<Assembly, ResourceDictionary> genericThemes = new Dictionary<Assembly, ResourceDictionary>();
        private static readonly ConditionalWeakTable<Storyboard, XamlContext> storyboardScopes = new ConditionalWeakTable<Storyboard, XamlContext>();
        private static bool allLoaded;

        [ThreadStatic] private static FrameworkElement currentElement;
        internal static FrameworkElement CurrentElement { get { return currentElement; } }

        // ---------------------------------------------------------------- resources and pages

        private static Assembly FindAssembly(string name)
        {
            var asm = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
            if (asm != null) return asm;
            try { return Assembly.Load(new AssemblyName(name)); } catch (Exception) { return null; }
        }

        /// <summary>Splits "/Asm;component/path.xaml?q" into the assembly and the resource path.</summary>
        private static Tuple<Assembly, string> Locate(Uri uri)
        {
            var s = uri.OriginalString;
            int q = s.IndexOf('?');
            if (q >= 0) s = s.Substring(0, q);
            s = s.TrimStart('/');
            Assembly asm;
            int c = s.IndexOf(";component/", StringComparison.OrdinalIgnoreCase);
            if (c >= 0)
            {
                asm = FindAssembly(s.Substring(0, c));
                s = s.Substring(c + ";component/".Length);
            }
            else
                asm = Application.Current != null ? Application.Current.GetType().Assembly : Assembly.GetEntryAssembly();
            return Tuple.Create(asm, s);
        }

        internal static Stream OpenResource(Uri uri)
        {
            var loc = Locate(uri);
            return loc.Item1 == null ? null : OpenResource(loc.Item1, loc.Item2);
        }

        private static Stream OpenResource(Assembly asm, string path)
        {
            var name = asm.GetManifestResourceNames().FirstOrDefault(n => string.Equals(n, path, StringComparison.OrdinalIgnoreCase));
            return name == null ? null : asm.GetManifestResourceStream(name);
        }

        private static XElement Read(Stream stream)
        {
            using (stream) return XDocument.Load(stream).Root;
        }

        internal static Page CreatePage(Uri uri)
        {
            var loc = Locate(uri);
            var stream = loc.Item1 == null ? null : OpenResource(loc.Item1, loc.Item2);
            if (stream == null) throw new InvalidOperationException("No XAML page at " + uri);
            var cls = (string)Read(stream).Attribute(XName.Get("Class", XNs));
            var type = loc.Item1.GetType(cls, true);
            return (Page)Activator.CreateInstance(type);
        }

        public static void LoadComponent(object component, Uri uri)
        {
            var loc = Locate(uri);
            var stream = loc.Item1 == null ? null : OpenResource(loc.Item1, loc.Item2);
            if (stream == null) throw new InvalidOperationException("No XAML resource at " + uri);
            var ctx = new XamlContext { Root = component, Assembly = loc.Item1 };
            var fe = component as FrameworkElement;
            if (fe != null)
            {
                ctx.ScopeRoot = fe;
                fe.NameScope = ctx.NameScope;
            }
            ApplyElement(component, Read(stream), ctx);
            if (fe != null) Tree.RefreshBindings(fe);
        }

        internal static Style DefaultStyle(Type key)
        {
            ResourceDictionary dict;
            lock (genericThemes)
            {
                if (!genericThemes.TryGetValue(key.Assembly, out dict))
                {
                    var stream = OpenResource(key.Assembly, "themes/generic.xaml");
                    dict = new ResourceDictionary();
                    if (stream != null)
                        ApplyElement(dict, Read(stream), new XamlContext { Assembly = key.Assembly });
                    genericThemes[key.Assembly] = dict;
                }
            }
            object style;
            return dict.TryGet(key, out style) ? style as Style : dict.Values.OfType<Style>().FirstOrDefault(s => s.TargetType == key);
        }

        internal static object LoadTemplate(FrameworkTemplate template, DependencyObject templatedParent)
        {
            var outer = template.Context;
            var ctx = new XamlContext { Root = outer.Root, Assembly = outer.Assembly, Outer = outer.Outer, TemplatedParent = templatedParent };
            var saved = currentElement;
            try
            {
                var result = CreateObject(template.Content, ctx);
                var fe = result as FrameworkElement;
                if (fe != null)
                {
                    fe.NameScope = ctx.NameScope;
                    if (templatedParent != null) fe.TemplatedParent = templatedParent;
                    Tree.RefreshBindings(fe);
                }
                return result;
            }
            finally { currentElement = saved; }
        }

        internal static FrameworkElement OwnerOf(Storyboard sb)
        {
            XamlContext ctx;
            return storyboardScopes.TryGetValue(sb, out ctx) ? ctx.ScopeRoot : null;
        }

        // ---------------------------------------------------------------- types

        internal static Type ResolveType(XNamespace ns, string name, Assembly preferred)
        {
            var key = ns.NamespaceName + "|" + name;
            lock (typeCache)
            {
                Type t;
                if (typeCache.TryGetValue(key, out t)) return t;
                t = FindType(ns.NamespaceName, name, preferred);
                if (t == null && !allLoaded)
                {
                    allLoaded = true;
                    foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                        try { Assembly.LoadFrom(file); } catch (Exception) { }
                    t = FindType(ns.NamespaceName, name, preferred);
                }
                if (t == null) throw new InvalidOperationException("XAML type not found: " + ns.NamespaceName + " " + name);
                typeCache[key] = t;
                return t;
            }
        }

        private static Type FindType(string ns, string name, Assembly preferred)
        {
            IEnumerable<string> namespaces;
            if (ns == PresentationNs || ns.Length == 0)
                namespaces = DefaultNamespaces;
            else if (ns.StartsWith("clr-namespace:"))
                namespaces = new[] { ns.Substring("clr-namespace:".Length).Split(';')[0] };
            else
                return null;
            var assemblies = new[] { preferred, typeof(UIElement).Assembly }.Where(a => a != null)
                .Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct().ToList();
            foreach (var n in namespaces)
                foreach (var a in assemblies)
                {
                    var t = a.GetType(n + "." + name, false);
                    if (t != null) return t;
                }
            return null;
        }

        private static Type ResolveTypeName(string text, XElement scope, XamlContext ctx)
        {
            text = text.Trim();
            if (text.StartsWith("{x:Type")) text = text.Substring(7).TrimEnd('}').Trim();
            int colon = text.IndexOf(':');
            XNamespace ns = colon < 0 ? scope.GetDefaultNamespace() : scope.GetNamespaceOfPrefix(text.Substring(0, colon));
            return ResolveType(ns ?? XNamespace.None, colon < 0 ? text : text.Substring(colon + 1), ctx.Assembly);
        }

        // ---------------------------------------------------------------- building

        private static object CreateObject(XElement el, XamlContext ctx)
        {
            var type = ResolveType(el.Name.Namespace, el.Name.LocalName, ctx.Assembly);
            if (typeof(FrameworkTemplate).IsAssignableFrom(type))
            {
                var template = (FrameworkTemplate)Activator.CreateInstance(type);
                var targetType = (string)el.Attribute("TargetType");
                if (targetType != null && template is ControlTemplate) ((ControlTemplate)template).TargetType = ResolveTypeName(targetType, el, ctx);
                template.Content = el.Elements().FirstOrDefault(e => !e.Name.LocalName.Contains('.'));
                template.Context = ctx.Capture();
                return template;
            }
            var obj = Activator.CreateInstance(type);
            ApplyElement(obj, el, ctx);
            return obj;
        }

        private static void ApplyElement(object obj, XElement el, XamlContext ctx)
        {
            var fe = obj as FrameworkElement;
            var saved = currentElement;
            if (fe != null)
            {
                currentElement = fe;
                if (ctx.ScopeRoot == null) { ctx.ScopeRoot = fe; fe.NameScope = ctx.NameScope; }
                if (ctx.TemplatedParent != null && fe.TemplatedParent == null) fe.TemplatedParent = ctx.TemplatedParent;
            }
            var sb = obj as Storyboard;
            if (sb != null) storyboardScopes.AddOrUpdate(sb, ctx);
            ctx.Stack.Add(obj);
            try
            {
                var name = (string)el.Attribute(XName.Get("Name", XNs)) ?? (obj is DependencyObject ? (string)el.Attribute("Name") : null);
                if (name != null)
                {
                    if (fe != null) fe.Name = name;
                    // A repeated x:Name keeps the first object and is otherwise ignored here,
                    // whereas the Silverlight parser fails the load when the name already exists
                    // in the same namescope.
                    if (!ctx.NameScope.ContainsKey(name)) ctx.NameScope[name] = obj;
                }
                var attributes = el.Attributes().Where(a => !a.IsNamespaceDeclaration).OrderBy(a => a.Name.LocalName == "Style" ? 0 : 1).ToList();
                foreach (var a in attributes)
                    SetAttribute(obj, el, a, ctx);

                foreach (var node in el.Nodes())
                {
                    var child = node as XElement;
                    if (child != null)
                    {
                        if (IsIgnored(child.Name.Namespace)) continue;
                        if (child.Name.LocalName.Contains('.'))
                            SetPropertyElement(obj, el, child, ctx);
                        else
                            AddContent(obj, CreateObject(child, ctx), child, ctx);
                    }
                    else
                    {
                        var text = node as XText;
                        if (text != null && text.Value.Trim().Length > 0)
                            AddContent(obj, text.Value.Trim(), null, ctx);
                    }
                }

                var presenter = obj as ContentPresenter;
                if (presenter != null && ctx.TemplatedParent is ContentControl && el.Attribute("Content") == null)
                    BindingOperations.Attach(presenter, ContentPresenter.ContentProperty, null, new Binding("Content") { TemplateBinding = true });
            }
            finally
            {
                ctx.Stack.RemoveAt(ctx.Stack.Count - 1);
                currentElement = saved;
            }
        }

        private static bool IsIgnored(XNamespace ns)
        {
            var n = ns.NamespaceName;
            return n.StartsWith("http://schemas.microsoft.com/expression/blend") || n == "http://schemas.openxmlformats.org/markup-compatibility/2006";
        }

        private static void SetAttribute(object obj, XElement el, XAttribute a, XamlContext ctx)
        {
            var ns = a.Name.Namespace;
            if (ns == XNs || IsIgnored(ns)) return;
            var local = a.Name.LocalName;
            if (local == "Name" && obj is DependencyObject) return;
            int dot = local.IndexOf('.');
            if (dot > 0)
            {
                var owner = ResolveType(ns == XNamespace.None ? el.GetDefaultNamespace() : ns, local.Substring(0, dot), ctx.Assembly);
                SetAttached(obj, owner, local.Substring(dot + 1), Evaluate(a.Value, obj, el, ctx));
                return;
            }
            var evt = obj.GetType().GetEvent(local);
            if (evt != null)
            {
                WireEvent(obj, evt, a.Value, ctx);
                return;
            }
            var prop = FindProperty(obj.GetType(), local);
            if (prop != null && prop.PropertyType == typeof(Type))
            {
                prop.SetValue(obj, ResolveTypeName(a.Value, el, ctx));
                return;
            }
            SetMember(obj, local, Evaluate(a.Value, obj, el, ctx), null);
        }

        private static void WireEvent(object target, EventInfo evt, string methodName, XamlContext ctx)
        {
            if (ctx.Root == null) return;
            for (var t = ctx.Root.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (m == null) continue;
                var d = m.IsStatic ? Delegate.CreateDelegate(evt.EventHandlerType, m) : Delegate.CreateDelegate(evt.EventHandlerType, ctx.Root, m);
                evt.AddEventHandler(target, d);
                return;
            }
            throw new InvalidOperationException("XAML event handler not found: " + methodName);
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null) return p;
            }
            return null;
        }

        private static void SetPropertyElement(object obj, XElement el, XElement child, XamlContext ctx)
        {
            var local = child.Name.LocalName;
            int dot = local.IndexOf('.');
            var ownerType = ResolveType(child.Name.Namespace, local.Substring(0, dot), ctx.Assembly);
            var propName = local.Substring(dot + 1);
            var values = child.Elements().Where(e => !IsIgnored(e.Name.Namespace)).ToList();
            if (!ownerType.IsAssignableFrom(obj.GetType()))
            {
                foreach (var v in values) SetAttached(obj, ownerType, propName, CreateObject(v, ctx));
                return;
            }
            var prop = FindProperty(obj.GetType(), propName);
            var current = prop != null && prop.CanRead ? prop.GetValue(obj) : null;
            if (current is ResourceDictionary || (current is IList && !(current is Array)))
            {
                foreach (var v in values) AddTo(current, CreateObject(v, ctx), v);
                return;
            }
            if (values.Count == 0)
            {
                SetMember(obj, propName, child.Value.Trim(), null);
                return;
            }
            SetMember(obj, propName, CreateObject(values[0], ctx), null);
        }

        private static void AddTo(object collection, object item, XElement source)
        {
            var dict = collection as ResourceDictionary;
            if (dict != null)
            {
                object key = null;
                if (source != null)
                    key = (string)source.Attribute(XName.Get("Key", XNs)) ?? (string)source.Attribute(XName.Get("Name", XNs));
                // An item with neither x:Key nor x:Name that is not a Style or ControlTemplate is
                // dropped without error, and a keyless ControlTemplate is stored under its
                // TargetType. Silverlight instead rejects keyless dictionary items other than
                // implicit styles.
                if (key == null && item is Style) key = ((Style)item).TargetType;
                if (key == null && item is ControlTemplate) key = ((ControlTemplate)item).TargetType;
                if (key != null) dict[key] = item;
                return;
            }
            ((IList)collection).Add(item);
        }

        private static void AddContent(object obj, object value, XElement source, XamlContext ctx)
        {
            if (obj is ResourceDictionary || (obj is IList && !(obj is Array)))
            {
                AddTo(obj, value, source);
                return;
            }
            var app = obj as Application;
            if (app != null) return;
            var tb = obj as TextBlock;
            if (tb != null && value is string)
            {
                tb.Text = (string)value;
                return;
            }
            var attr = obj.GetType().GetCustomAttributes(typeof(ContentPropertyAttribute), true).OfType<ContentPropertyAttribute>().FirstOrDefault();
            if (attr == null) throw new InvalidOperationException("No content property on " + obj.GetType());
            var prop = FindProperty(obj.GetType(), attr.Name);
            var current = prop != null && prop.CanRead ? prop.GetValue(obj) : null;
            if ((current is IList && !(current is Array)) || current is ResourceDictionary)
                AddTo(current, value, source);
            else
                SetMember(obj, attr.Name, value, null);
        }

        private static void SetAttached(object obj, Type owner, string name, object value)
        {
            var setter = owner.GetMethod("Set" + name, BindingFlags.Public | BindingFlags.Static);
            if (setter != null)
            {
                var parameters = setter.GetParameters();
                // A binding given to an attached property whose owner has a static Set method is
                // dropped, so the property keeps its current value. Silverlight attaches such a
                // binding to the attached dependency property.
                if (value is Binding) return;
                setter.Invoke(null, new[] { obj, ConvertValue(value, parameters[1].ParameterType) });
                return;
            }
            var dp = DependencyProperty.Find(owner, name);
            var d = obj as DependencyObject;
            if (dp != null && d != null)
            {
                if (value is Binding) BindingOperations.Attach(d, dp, null, (Binding)value);
                else d.SetValue(dp, ConvertValue(value, dp.PropertyType));
                return;
            }
            throw new InvalidOperationException("Attached property not found: " + owner.Name + "." + name);
        }

        // ---------------------------------------------------------------- markup extensions

        private static object Evaluate(string text, object obj, XElement el, XamlContext ctx)
        {
            if (!text.StartsWith("{") || text.StartsWith("{}")) return text.StartsWith("{}") ? text.Substring(2) : text;
            var inner = text.Substring(1, text.Length - 2).Trim();
            int sp = inner.IndexOfAny(new[] { ' ', ',' });
            var ext = sp < 0 ? inner : inner.Substring(0, sp);
            var args = SplitArgs(sp < 0 ? "" : inner.Substring(sp + 1));
            // Only these four extensions are recognised. RelativeSource, which Silverlight
            // supports, reaches the default branch and throws.
            switch (ext)
            {
                case "StaticResource":
                    return FindResource(args[0].Trim(), ctx);
                case "x:Null":
                    return null;
                case "TemplateBinding":
                    return new Binding(args[0].Trim()) { TemplateBinding = true };
                case "Binding":
                    var b = new Binding { NameScope = ctx.NameScope };
                    foreach (var arg in args)
                    {
                        int eq = arg.IndexOf('=');
                        if (eq < 0) { b.Path = new PropertyPath(arg.Trim()); continue; }
                        var k = arg.Substring(0, eq).Trim();
                        var v = arg.Substring(eq + 1).Trim();
                        // Keys other than these five are skipped without error. As a result
                        // ConverterParameter, StringFormat, FallbackValue and RelativeSource have
                        // no effect here, unlike in Silverlight.
                        switch (k)
                        {
                            case "Path": b.Path = new PropertyPath(v); break;
                            case "ElementName": b.ElementName = v; break;
                            case "Mode": b.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), v); break;
                            case "Converter": b.Converter = (IValueConverter)Evaluate(v, obj, el, ctx); break;
                            case "Source": b.Source = Evaluate(v, obj, el, ctx); break;
                        }
                    }
                    return b;
                default:
                    throw new InvalidOperationException("Markup extension not supported: " + text);
            }
        }

        private static List<string> SplitArgs(string s)
        {
            var result = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '{') depth++;
                else if (s[i] == '}') depth--;
                else if (s[i] == ',' && depth == 0) { result.Add(s.Substring(start, i - start)); start = i + 1; }
            }
            if (s.Trim().Length > 0) result.Add(s.Substring(start));
            return result;
        }

        private static object FindResource(string key, XamlContext ctx)
        {
            foreach (var o in ctx.Stack.AsEnumerable().Reverse().Concat(ctx.Outer.AsEnumerable().Reverse()))
            {
                object v;
                var dict = o as ResourceDictionary ?? (o is FrameworkElement && ((FrameworkElement)o).HasResources ? ((FrameworkElement)o).Resources : null);
                if (dict != null && dict.TryGet(key, out v)) return v;
                var app = o as Application;
                if (app != null && app.Resources.TryGet(key, out v)) return v;
            }
            if (Application.Current != null)
            {
                var v = Application.Current.Resources[key];
                if (v != null) return v;
            }
            var theme = ThemeResources.Instance[key];
            if (theme != null) return theme;
            throw new InvalidOperationException("StaticResource not found: " + key);
        }

        // ---------------------------------------------------------------- members and values

        internal static object GetMember(object obj, string name)
        {
            int bracket = name.IndexOf('[');
            string index = null;
            if (bracket >= 0) { index = name.Substring(bracket + 1).TrimEnd(']'); name = name.Substring(0, bracket); }
            object value = obj;
            if (name.Length > 0)
            {
                var prop = FindProperty(obj.GetType(), name);
                if (prop != null && prop.GetIndexParameters().Length == 0) value = prop.GetValue(obj);
                else
                {
                    var dp = obj is DependencyObject ? DependencyProperty.Find(obj.GetType(), name) : null;
                    value = dp != null ? ((DependencyObject)obj).GetValue(dp) : null;
                }
            }
            if (index != null && value is IList) value = ((IList)value)[int.Parse(index, CultureInfo.InvariantCulture)];
            return value;
        }

        /// <summary>Sets a property by name: the CLR property, else the dependency property.</summary>
        internal static void SetMember(object obj, string name, object value, Type unused)
        {
            var prop = FindProperty(obj.GetType(), name);
            var dp = obj is DependencyObject ? DependencyProperty.Find(obj.GetType(), name) : null;
            var binding = value as Binding;
            if (binding != null)
            {
                if (dp != null) BindingOperations.Attach((DependencyObject)obj, dp, null, binding);
                else if (prop != null) BindingOperations.Attach((DependencyObject)obj, null, prop, binding);
                return;
            }
            if (prop != null && prop.CanWrite && prop.GetSetMethod() != null)
            {
                prop.SetValue(obj, ConvertValue(value, prop.PropertyType));
                return;
            }
            if (dp != null)
            {
                ((DependencyObject)obj).SetValue(dp, ConvertValue(value, dp.PropertyType));
                return;
            }
            if (prop != null && prop.CanWrite)
            {
                prop.SetValue(obj, ConvertValue(value, prop.PropertyType));
                return;
            }
            throw new InvalidOperationException("Property not found: " + obj.GetType().Name + "." + name);
        }

        /// <summary>Sets the value at the end of an animation's property path.</summary>
        internal static void SetPath(DependencyObject target, string path, object value)
        {
            var segments = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < path.Length; i++)
            {
                if (path[i] == '(') depth++;
                else if (path[i] == ')') depth--;
                else if (path[i] == '.' && depth == 0) { segments.Add(path.Substring(start, i - start)); start = i + 1; }
            }
            segments.Add(path.Substring(start));
            object current = target;
            for (int i = 0; i < segments.Count && current != null; i++)
            {
                var seg = segments[i];
                string index = null;
                int bracket = seg.LastIndexOf('[');
                if (bracket > 0 && seg.EndsWith("]")) { index = seg.Substring(bracket + 1, seg.Length - bracket - 2); seg = seg.Substring(0, bracket); }
                seg = seg.Trim('(', ')');
                int dot = seg.IndexOf('.');
                string owner = dot > 0 ? seg.Substring(0, dot) : null;
                string prop = dot > 0 ? seg.Substring(dot + 1) : seg;
                bool last = i == segments.Count - 1;
                DependencyProperty attached = null;
                if (owner != null && FindProperty(current.GetType(), prop) == null)
                {
                    var ownerType = FindType(PresentationNs, owner, null);
                    attached = ownerType == null ? null : DependencyProperty.Find(ownerType, prop);
                }
                if (last)
                {
                    if (attached != null) ((DependencyObject)current).SetValue(attached, ConvertValue(value, attached.PropertyType));
                    else SetMember(current, prop, value, null);
                    return;
                }
                current = attached != null ? ((DependencyObject)current).GetValue(attached) : GetMember(current, prop);
                if (index != null && current is IList) current = ((IList)current)[int.Parse(index, CultureInfo.InvariantCulture)];
            }
        }

        internal static object ConvertValue(object value, Type type)
        {
            if (type == null || type == typeof(object)) return value;
            if (value == null) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            var under = Nullable.GetUnderlyingType(type);
            if (under != null) type = under;
            if (type.IsInstanceOfType(value)) return value;
            var s = value as string;
            if (s == null)
            {
                if (type == typeof(string)) return Convert.ToString(value, CultureInfo.CurrentCulture);
                if (value is Color && typeof(Brush).IsAssignableFrom(type)) return new SolidColorBrush((Color)value);
                if (type.IsEnum) return Enum.ToObject(type, value);
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                if (type == typeof(Duration) && value is TimeSpan) return new Duration((TimeSpan)value);
                return value;
            }
            s = s.Trim();
            var inv = CultureInfo.InvariantCulture;
            if (type == typeof(string)) return s;
            if (type == typeof(double))
            {
                if (s == "Auto") return double.NaN;
                if (s == "Infinity") return double.PositiveInfinity;
                return double.Parse(s, inv);
            }
            if (type.IsEnum) return Enum.Parse(type, s, true);
            if (type == typeof(bool)) return bool.Parse(s);
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(s, type, inv);
            if (type == typeof(Thickness))
            {
                var n = Numbers(s);
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            // Only the first number is used, so "4,0,0,4" gives a radius of 4 on every corner,
            // where Silverlight sets each corner separately.
            if (type == typeof(CornerRadius)) return new CornerRadius(Numbers(s)[0]);
            if (type == typeof(Point)) { var n = Numbers(s); return new Point(n[0], n[1]); }
            if (type == typeof(Size)) { var n = Numbers(s); return new Size(n[0], n[1]); }
            if (type == typeof(Rect)) { var n = Numbers(s); return new Rect(n[0], n[1], n[2], n[3]); }
            if (type == typeof(GridLength))
            {
                if (s == "Auto") return GridLength.Auto;
                if (s.EndsWith("*")) return new GridLength(s == "*" ? 1 : double.Parse(s.TrimEnd('*'), inv), GridUnitType.Star);
                return new GridLength(double.Parse(s, inv));
            }
            if (type == typeof(Color)) return ParseColor(s);
            if (typeof(Brush).IsAssignableFrom(type)) return new SolidColorBrush(ParseColor(s));
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(s, inv);
            if (type == typeof(Duration))
            {
                if (s == "Automatic") return Duration.Automatic;
                if (s == "Forever") return Duration.Forever;
                return new Duration(TimeSpan.Parse(s, inv));
            }
            if (type == typeof(KeyTime)) return KeyTime.FromTimeSpan(s.Contains(':') ? TimeSpan.Parse(s, inv) : TimeSpan.FromSeconds(double.Parse(s, inv)));
            // Any text other than "Forever", such as "3x" or a time span, gives a
            // default-constructed RepeatBehavior. Silverlight parses an iteration count or a
            // duration.
            if (type == typeof(RepeatBehavior)) return s == "Forever" ? RepeatBehavior.Forever : new RepeatBehavior();
            if (type == typeof(FontFamily)) return new FontFamily(s);
            if (type == typeof(FontWeight)) return typeof(FontWeights).GetProperty(s).GetValue(null);
            // The text is ignored, so "Italic" yields a default FontStyle, whereas Silverlight
            // converts the name to the matching style.
            if (type == typeof(FontStyle)) return new FontStyle();
            if (type == typeof(Uri)) return new Uri(s, UriKind.RelativeOrAbsolute);
            if (type == typeof(PropertyPath)) return new PropertyPath(s);
            if (typeof(ImageSource).IsAssignableFrom(type)) return new System.Windows.Media.Imaging.BitmapImage(new Uri(s, UriKind.RelativeOrAbsolute));
            // Path markup is not parsed: every geometry string gives an empty PathGeometry, unlike
            // Silverlight, which builds the figures the string describes.
            if (typeof(Geometry).IsAssignableFrom(type)) return new PathGeometry();
            // The scope name, such as "Number", is ignored and an empty InputScope is returned. On
            // the phone the name selects the matching InputScopeName and so the keyboard layout.
            if (type == typeof(InputScope)) return new InputScope();
            throw new InvalidOperationException("Cannot convert \"" + s + "\" to " + type);
        }

        private static double[] Numbers(string s)
        {
            return s.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(p => double.Parse(p, CultureInfo.InvariantCulture)).ToArray();
        }

        private static Color ParseColor(string s)
        {
            if (s.StartsWith("#"))
            {
                var hex = s.Substring(1);
                if (hex.Length == 6) hex = "FF" + hex;
                if (hex.Length == 3) hex = "FF" + string.Concat(hex.Select(c => new string(c, 2)));
                var v = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                return Color.FromArgb((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            }
            var p = typeof(Colors).GetProperty(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (p == null) throw new InvalidOperationException("Unknown colour " + s);
            return (Color)p.GetValue(null);
        }
    }
}
