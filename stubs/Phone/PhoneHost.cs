// The phone: the host's part and no more. It creates the application, raises Launching, navigates the
// root frame to the start page as the manifest's start page would, pumps the dispatcher, prints the
// screen and carries out the user's typed commands.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Phone;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Phone
{
    public class PhoneHost
    {
        private readonly Dictionary<int, DependencyObject> ids = new Dictionary<int, DependencyObject>();

        public Application App { get; private set; }
        public bool Closed { get; private set; }

        private PhoneApplicationFrame controlFrame;

        public PhoneApplicationFrame Frame
        {
            get
            {
                if (controlFrame != null) return controlFrame;
                var root = App == null ? null : App.GetType().GetProperty("RootFrame");
                return root == null ? null : root.GetValue(App) as PhoneApplicationFrame;
            }
        }

        public Page CurrentPage { get { return Frame == null ? null : Frame.Content as Page; } }

        /// <summary>Starts the app: creates it, raises Launching and opens the start page.</summary>
        public void Start(Type appType, string startPage = "/MainPage.xaml")
        {
            SetPhoneRegion();
            IsolatedStorageSettingsReset();
            App = (Application)Activator.CreateInstance(appType);
            PhoneApplicationService.Current.RaiseLaunching();
            Frame.Navigate(new Uri(startPage, UriKind.Relative));
            Pump();
        }

        /// <summary>Hosts one new control of the given type on an empty page (the library's example).</summary>
        public void StartControl(Type controlType)
        {
            SetPhoneRegion();
            IsolatedStorageSettingsReset();
            App = new Application();
            App.ApplicationLifetimeObjects.Add(new PhoneApplicationService());
            PhoneApplicationService.Current.RaiseLaunching();
            controlFrame = new PhoneApplicationFrame();
            App.RootVisual = controlFrame;
            var page = new PhoneApplicationPage { Content = (UIElement)Activator.CreateInstance(controlType) };
            controlFrame.Content = page;
            HostServices.Load(page);
            Pump();
        }

        /// <summary>A phone always has a region; a machine without one (the invariant culture) gets en-US.</summary>
        private static void SetPhoneRegion()
        {
            if (System.Globalization.CultureInfo.CurrentCulture.Name.Length == 0)
                System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("en-US");
        }

        private static void IsolatedStorageSettingsReset()
        {
            System.IO.IsolatedStorage.IsolatedStorageSettings.Reset();
            // The phone gives every app its shared folder for tile images.
            using (var store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication())
                store.CreateDirectory("Shared/ShellContent");
        }

        public void Pump()
        {
            // A phone's dispatcher runs all the time; here queued work runs only inside a pump,
            // which is why the commands that change the app pump once they have acted.
            Deployment.Current.Dispatcher.PumpUntilIdle(TimeSpan.FromSeconds(10));
        }

        public void Wait(double seconds)
        {
            Deployment.Current.Dispatcher.PumpFor(TimeSpan.FromSeconds(seconds));
            Pump();
        }

        // ------------------------------------------------------------------ commands

        /// <summary>Carries out one typed command; false once the app is closed or on quit.</summary>
        public bool Execute(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return true;
            switch (parts[0])
            {
                case "tap": Tap(Arg(parts, 1)); break;
                case "slide": HostServices.RaiseSlide(line.Trim().Split(' ').Skip(1).Where(a => a.Length > 0).Select(a => Find(a) as UIElement).ToArray()); Pump(); break;
                case "text": Text(Arg(parts, 1), parts.Length > 2 ? parts[2] : ""); break;
                case "drag": Drag(Arg(parts, 1), Arg(parts, 2)); break;
                case "key": Key(Arg(parts, 1), (Key)Enum.Parse(typeof(Key), Arg(parts, 2), true)); break;
                case "open": Frame.Navigate(new Uri(Arg(parts, 1), UriKind.Relative)); Pump(); break;
                case "back": Back(); break;
                case "wait": Wait(double.Parse(Arg(parts, 1), System.Globalization.CultureInfo.InvariantCulture)); break;
                case "deactivate": Deactivate(); break;
                case "activate": Activate(); break;
                case "screen": break;
                case "quit": Close(); return false;
                default: throw new ArgumentException("Unknown command: " + parts[0]);
            }
            return !Closed;
        }

        private static string Arg(string[] parts, int i)
        {
            if (parts.Length <= i) throw new ArgumentException("Missing argument");
            return parts[i];
        }

        /// <summary>Finds a shown element by its screen id or x:Name (open prompts first).</summary>
        public DependencyObject Find(string idOrName)
        {
            int id;
            if (int.TryParse(idOrName, out id))
            {
                Screen();
                DependencyObject found;
                if (ids.TryGetValue(id, out found)) return found;
                throw new ArgumentException("No element " + idOrName);
            }
            foreach (var root in Roots())
            {
                var e = Visible(root).OfType<FrameworkElement>().FirstOrDefault(f => f.Name == idOrName);
                if (e != null) return e;
            }
            throw new ArgumentException("No element " + idOrName);
        }

        private IEnumerable<DependencyObject> Roots()
        {
            var popups = Popup.OpenPopups.Reverse().Cast<DependencyObject>().ToList();
            if (popups.Count > 0) return popups;
            return CurrentPage == null ? new DependencyObject[0] : new DependencyObject[] { CurrentPage };
        }

        private static IEnumerable<DependencyObject> Visible(DependencyObject d)
        {
            var ui = d as UIElement;
            if (ui != null && ui.Visibility == Visibility.Collapsed) yield break;
            yield return d;
            foreach (var c in Children(d))
                foreach (var x in Visible(c)) yield return x;
        }

        private static IEnumerable<DependencyObject> Children(DependencyObject d)
        {
            // A pivot shows all its items' headers and only the selected item's content.
            var pivot = d as Pivot;
            if (pivot != null) return pivot.ItemsList.OfType<PivotItem>();
            var item = d as PivotItem;
            if (item != null && HostServices.Parent(item) is Pivot && ((Pivot)HostServices.Parent(item)).SelectedItem != item) return new DependencyObject[0];
            return HostServices.Children(d);
        }

        public void Tap(string idOrName)
        {
            var target = Find(idOrName);
            Tap(target);
        }

        public void Tap(DependencyObject target)
        {
            var pivotItem = target as PivotItem;
            if (pivotItem != null)
            {
                var pivot = HostServices.Parent(pivotItem) as Pivot;
                if (pivot != null) pivot.SelectedItem = pivotItem;
                Pump();
                return;
            }
            var button = target as ButtonBase;
            if (button != null)
            {
                button.PerformClick();
                Pump();
                return;
            }
            // A finger on a user control lands on its content.
            while (target is UserControl && ((UserControl)target).Content != null) target = ((UserControl)target).Content;
            HostServices.RaiseTap(target as UIElement);
            Pump();
        }

        public void Text(string idOrName, string words)
        {
            var box = (TextBox)Find(idOrName);
            box.Focus();
            // Unlike typing on the phone's keyboard, which changes the text letter by letter, the
            // words arrive in one Text assignment that replaces whatever the box held.
            box.Text = words;
            Pump();
        }

        /// <summary>A drag over an element through points given as "x,y x,y ...".</summary>
        public void Drag(string idOrName, string points)
        {
            var path = points.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(','))
                .Select(p => new Point(double.Parse(p[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture))).ToArray();
            HostServices.RaiseDrag(Find(idOrName) as UIElement, path);
            Pump();
        }

        public void Key(string idOrName, Key key)
        {
            HostServices.RaiseKeyDown(Find(idOrName) as UIElement, key);
            Pump();
        }

        /// <summary>The hardware Back key: a prompt or the page may take it; else back, or the app closes.</summary>
        public void Back()
        {
            if (!Frame.PressBack())
                Close();
            Pump();
        }

        public void Deactivate()
        {
            // The same application object stays alive until Activate, as when a phone resumes an
            // app it kept in memory; a phone that tombstones an app instead creates a new
            // application object before raising Activated.
            Frame.RaiseObscured(true);
            PhoneApplicationService.Current.RaiseDeactivated();
            Pump();
        }

        public void Activate()
        {
            PhoneApplicationService.Current.RaiseActivated();
            Frame.RaiseObscured(false);
            Pump();
        }

        public void Close()
        {
            // On a phone the process ends once Closing has been handled; here the host only marks
            // itself closed, and Execute then answers false so the caller stops sending commands.
            if (Closed) return;
            Closed = true;
            Frame.RaiseObscured(true);
            PhoneApplicationService.Current.RaiseClosing();
        }

        // ------------------------------------------------------------------ the screen

        /// <summary>What a user would see: each visible element with an id, its type and x:Name, and its text.</summary>
        public string Screen()
        {
            ids.Clear();
            var sb = new StringBuilder();
            var page = CurrentPage;
            sb.AppendLine("== " + (Frame.CurrentSource != null ? Frame.CurrentSource.OriginalString : page != null ? page.GetType().Name : "(no page)"));
            var progress = SystemTray.ProgressIndicator;
            if (progress != null && progress.IsVisible && (progress.IsIndeterminate || progress.Value > 0 || !string.IsNullOrEmpty(progress.Text)))
                sb.AppendLine("   [progress]" + (string.IsNullOrEmpty(SystemTray.ProgressIndicator.Text) ? "" : " " + SystemTray.ProgressIndicator.Text));
            if (page != null) Print(page, 0, sb);
            var phonePage = page as PhoneApplicationPage;
            if (phonePage != null && phonePage.ApplicationBar != null && phonePage.ApplicationBar.IsVisible)
            {
                sb.AppendLine("-- application bar");
                foreach (var b in phonePage.ApplicationBar.Buttons.OfType<ApplicationBarMenuItem>())
                    sb.AppendLine("   [" + Register(new AppBarItem(b)) + "] AppBarButton \"" + b.Text + "\"");
            }
            foreach (var popup in Popup.OpenPopups)
            {
                sb.AppendLine("-- prompt");
                Print(popup.Child, 1, sb);
            }
            return sb.ToString();
        }

        private int Register(DependencyObject d)
        {
            int id = ids.Count + 1;
            ids[id] = d;
            return id;
        }

        private void Print(DependencyObject d, int depth, StringBuilder sb)
        {
            var ui = d as UIElement;
            if (ui == null || ui.Visibility == Visibility.Collapsed) return;
            int id = Register(d);
            var fe = d as FrameworkElement;
            var line = new StringBuilder();
            line.Append(new string(' ', depth * 2)).Append('[').Append(id).Append("] ").Append(d.GetType().Name);
            if (fe != null && !string.IsNullOrEmpty(fe.Name)) line.Append(" ").Append(fe.Name);
            var text = TextOf(d);
            if (text != null) line.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
            line.Append(Looks(d));
            sb.AppendLine(line.ToString());
            foreach (var c in Children(d))
                Print(c, depth + 1, sb);
        }

        /// <summary>What text does not tell: a shape's fill, a border's background, the place in a board grid, a turn.</summary>
        private static string Looks(DependencyObject d)
        {
            var s = "";
            var shape = d as Shape;
            if (shape != null && shape.Opacity > 0 && shape.Fill is SolidColorBrush) s += " fill=" + ColorName(((SolidColorBrush)shape.Fill).Color);
            var border = d as Border;
            if (border != null && border.Background is SolidColorBrush) s += " background=" + ColorName(((SolidColorBrush)border.Background).Color);
            var grid = HostServices.Parent(d) as Grid;
            if (grid != null && grid.RowDefinitions.Count > 1 && grid.ColumnDefinitions.Count > 1)
                s += " @" + Grid.GetRow((FrameworkElement)d) + "," + Grid.GetColumn((FrameworkElement)d);
            var turn = ((UIElement)d).RenderTransform as CompositeTransform;
            if (turn != null && HostServices.IsAnimated(turn)) s += " turning";
            else if (turn != null && turn.Rotation != 0) s += " turned " + turn.Rotation + "°";
            return s;
        }

        private static string ColorName(Color c)
        {
            var named = typeof(Colors).GetProperties().FirstOrDefault(p => (Color)p.GetValue(null) == c);
            return named != null ? named.Name : c.ToString();
        }

        private static string TextOf(DependencyObject d)
        {
            var tb = d as TextBlock;
            if (tb != null) return tb.Text;
            var box = d as TextBox;
            if (box != null) return box.Text;
            var check = d as ToggleButton;
            if (check != null) return (check.IsChecked == true ? "[x] " : "[ ] ") + (check.Content is string ? check.Content : "");
            var pivotItem = d as PivotItem;
            if (pivotItem != null) return Convert.ToString(pivotItem.Header);
            var pivot = d as Pivot;
            if (pivot != null) return Convert.ToString(pivot.Title) + ": " + string.Join(" | ", pivot.ItemsList.OfType<PivotItem>().Select(p => (p == pivot.SelectedItem ? "*" : "") + p.Header));
            var content = d as ContentControl;
            if (content != null && content.Content is string) return (string)content.Content;
            var browser = d as WebBrowser;
            if (browser != null && browser.Source != null) return browser.Source.ToString();
            return null;
        }

        /// <summary>An application bar button made tappable by id.</summary>
        private class AppBarItem : Button
        {
            public AppBarItem(ApplicationBarMenuItem item) { Click += (s, e) => item.PerformClick(); }
        }
    }
}
