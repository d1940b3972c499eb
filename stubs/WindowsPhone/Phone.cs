// Stand-in for the Windows Phone 7.1 runtime (Microsoft.Phone.*, Microsoft.Devices, navigation,
// IsolatedStorageSettings) and the Silverlight for Windows Phone Toolkit types the project uses.
// Plain: the frame creates pages from their XAML address and keeps the back stack; device services
// (tasks, vibration, message boxes) print what the user would see through PhoneOutput.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace Microsoft.Phone
{
    /// <summary>What the phone shows the user outside the page: messages, vibrations, tasks.</summary>
    public static class PhoneOutput
    {
        private static readonly List<string> history = new List<string>();
        public static event Action<string> Shown;
        public static IList<string> History { get { lock (history) return history.ToList(); } }
        public static void Show(string text)
        {
            lock (history) history.Add(text);
            var h = Shown;
            if (h != null) h(text);
        }
        public static void Clear() { lock (history) history.Clear(); }
    }
}

namespace Microsoft.Phone.Globalization { internal class GlobalizationNamespace { } }
namespace Microsoft.Xna.Framework { internal class XnaNamespace { } }

namespace System.Windows.Navigation
{
    public enum NavigationMode { New, Back, Forward, Refresh, Reset }

    public class NavigationEventArgs : EventArgs
    {
        public Uri Uri { get; private set; }
        public object Content { get; private set; }
        public NavigationMode NavigationMode { get; private set; }
        public NavigationEventArgs(object content, Uri uri, NavigationMode mode) { Content = content; Uri = uri; NavigationMode = mode; }
    }

    public class NavigatingCancelEventArgs : CancelEventArgs
    {
        public Uri Uri { get; private set; }
        public NavigationMode NavigationMode { get; private set; }
        public NavigatingCancelEventArgs(Uri uri, NavigationMode mode) { Uri = uri; NavigationMode = mode; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public Uri Uri { get; private set; }
        public Exception Exception { get; private set; }
        public bool Handled { get; set; }
        public NavigationFailedEventArgs(Uri uri, Exception ex) { Uri = uri; Exception = ex; }
    }

    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);
    public delegate void NavigatingCancelEventHandler(object sender, NavigatingCancelEventArgs e);
    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);

    public class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; private set; }
        internal NavigationContext(IDictionary<string, string> query) { QueryString = query; }
    }

    public class JournalEntry
    {
        public Uri Source { get; internal set; }
        internal Page Page;
    }

    public sealed class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;
        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame) { this.frame = frame; }
        public bool CanGoBack { get { return frame.CanGoBack; } }
        public Uri CurrentSource { get { return frame.CurrentSource; } }
        public Uri Source { get { return frame.CurrentSource; } }
        public IEnumerable<JournalEntry> BackStack { get { return frame.BackStack; } }
        public bool Navigate(Uri source) { return frame.Navigate(source); }
        public void GoBack() { frame.GoBack(); }
        public JournalEntry RemoveBackEntry() { return frame.RemoveBackEntry(); }
        public event NavigatedEventHandler Navigated { add { frame.Navigated += value; } remove { frame.Navigated -= value; } }
    }
}

namespace Microsoft.Phone.Controls
{
    public enum SupportedPageOrientation { Portrait = 1, Landscape = 2, PortraitOrLandscape = 3 }
    public enum PageOrientation { None = 0, Portrait = 1, Landscape = 2, PortraitUp = 5, PortraitDown = 9, LandscapeLeft = 18, LandscapeRight = 34 }

    public class PhoneApplicationFrame : ContentControl
    {
        private readonly List<JournalEntry> backStack = new List<JournalEntry>();
        private readonly NavigationService service;
        private JournalEntry current;

        public PhoneApplicationFrame() { service = new NavigationService(this); }

        public event NavigatedEventHandler Navigated;
        public event NavigatingCancelEventHandler Navigating;
        public event NavigationFailedEventHandler NavigationFailed;

        public bool CanGoBack { get { return backStack.Count > 0; } }
        public Uri CurrentSource { get { return current == null ? null : current.Source; } }
        public Uri Source { get { return CurrentSource; } }
        public IEnumerable<JournalEntry> BackStack { get { return backStack.AsEnumerable().Reverse().ToList(); } }
        /// <summary>
        /// The orientation here is fixed at PortraitUp, whatever the page asks for; on a phone this
        /// value follows how the device is held.
        /// </summary>
        public PageOrientation Orientation { get { return PageOrientation.PortraitUp; } }

        /// <summary>Queues the navigation; it happens when the dispatcher is pumped, as on the phone.</summary>
        public bool Navigate(Uri source)
        {
            Dispatcher.BeginInvoke(() => DoNavigate(source));
            return true;
        }

        public void GoBack()
        {
            if (!CanGoBack) throw new InvalidOperationException("No entry in the back stack.");
            var entry = backStack[backStack.Count - 1];
            if (!LeaveCurrent(entry.Source, NavigationMode.Back)) return;
            backStack.RemoveAt(backStack.Count - 1);
            Show(entry, NavigationMode.Back);
        }

        public JournalEntry RemoveBackEntry()
        {
            if (backStack.Count == 0) return null;
            var e = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            return e;
        }

        /// <summary>The app goes to the background (Deactivated) or comes back.</summary>
        public void RaiseObscured(bool obscured)
        {
            var page = Content as Page;
            if (page == null || current == null) return;
            if (obscured) page.CallNavigatedFrom(new NavigationEventArgs(null, new Uri("app://external/", UriKind.Absolute), NavigationMode.New));
            else page.CallNavigatedTo(new NavigationEventArgs(page, current.Source, NavigationMode.Back));
        }

        private void DoNavigate(Uri source)
        {
            Page page;
            try
            {
                page = System.Windows.Xaml.XamlLoader.CreatePage(source);
            }
            catch (Exception ex)
            {
                if (ex is System.Reflection.TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                var args = new NavigationFailedEventArgs(source, ex);
                if (NavigationFailed != null) NavigationFailed(this, args);
                if (!args.Handled) throw ex;
                return;
            }
            if (!LeaveCurrent(source, NavigationMode.New)) return;
            if (current != null) backStack.Add(current);
            Show(new JournalEntry { Source = source, Page = page }, NavigationMode.New);
        }

        private bool LeaveCurrent(Uri target, NavigationMode mode)
        {
            var cancel = new NavigatingCancelEventArgs(target, mode);
            if (Navigating != null) Navigating(this, cancel);
            var page = Content as Page;
            if (page != null && current != null)
            {
                page.CallNavigatingFrom(cancel);
                if (cancel.Cancel) return false;
                page.CallNavigatedFrom(new NavigationEventArgs(null, target, mode));
            }
            return !cancel.Cancel;
        }

        private void Show(JournalEntry entry, NavigationMode mode)
        {
            current = entry;
            var page = entry.Page;
            page.NavigationService = service;
            page.NavigationContext = new NavigationContext(ParseQuery(entry.Source));
            Content = page;
            var e = new NavigationEventArgs(page, entry.Source, mode);
            page.CallNavigatedTo(e);
            if (Navigated != null) Navigated(this, e);
            Tree.Load(this);
            Tree.RefreshBindings(page);
        }

        private static IDictionary<string, string> ParseQuery(Uri uri)
        {
            var result = new Dictionary<string, string>();
            var s = uri.OriginalString;
            int q = s.IndexOf('?');
            if (q < 0) return result;
            foreach (var pair in s.Substring(q + 1).Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                var key = eq < 0 ? pair : pair.Substring(0, eq);
                result[Uri.UnescapeDataString(key)] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return result;
        }

        /// <summary>The hardware Back key: the page may cancel; else back, or false when the app closes.</summary>
        public bool PressBack()
        {
            var page = Content as PhoneApplicationPage;
            var args = new CancelEventArgs();
            if (page != null) page.CallBackKeyPress(args);
            if (args.Cancel) return true;
            if (!CanGoBack) return false;
            GoBack();
            return true;
        }
    }

    public class TransitionFrame : PhoneApplicationFrame { }

    public class PhoneApplicationPage : Page
    {
        public event EventHandler<CancelEventArgs> BackKeyPress;
        public event EventHandler<OrientationChangedEventArgs> OrientationChanged;
        public SupportedPageOrientation SupportedOrientations { get; set; }
        public PageOrientation Orientation { get; set; }
        public Microsoft.Phone.Shell.IApplicationBar ApplicationBar { get; set; }
        public IDictionary<string, object> State { get; private set; }
        public PhoneApplicationPage() { State = new Dictionary<string, object>(); }
        protected virtual void OnBackKeyPress(CancelEventArgs e)
        {
            var h = BackKeyPress;
            if (h != null) h(this, e);
        }
        internal void CallBackKeyPress(CancelEventArgs e) { OnBackKeyPress(e); }
    }

    public class OrientationChangedEventArgs : EventArgs
    {
        public PageOrientation Orientation { get; private set; }
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }

    public class Pivot : Selector
    {
        public object Title { get; set; }
        internal override void OnLoaded()
        {
            base.OnLoaded();
            if (SelectedItem == null) SelectedItem = ItemsList.FirstOrDefault();
        }
    }


    public class WebBrowser : Control
    {
        public Uri Source { get; set; }
        public event EventHandler<NavigationEventArgs> Navigated;
        public void Navigate(Uri uri)
        {
            Source = uri;
            Microsoft.Phone.PhoneOutput.Show("WebBrowser: " + uri);
            var h = Navigated;
            if (h != null) h(this, new NavigationEventArgs(null, uri, NavigationMode.New));
        }
    }

    // Silverlight for Windows Phone Toolkit
    public class GestureListener : DependencyObject
    {
        public event EventHandler<GestureEventArgs> Tap;
        public event EventHandler<DragStartedGestureEventArgs> DragStarted;
        public event EventHandler<DragDeltaGestureEventArgs> DragDelta;
        public event EventHandler<DragCompletedGestureEventArgs> DragCompleted;
        internal void RaiseTap(object sender, GestureEventArgs e) { var h = Tap; if (h != null) h(sender, e); }
        internal bool HasTap { get { return Tap != null; } }
        /// <summary>One drag through several points: a delta for each step, completed at the last point.</summary>
        internal void RaiseDrag(object sender, Point[] path)
        {
            if (DragStarted != null) DragStarted(sender, new DragStartedGestureEventArgs { Position = path[0] });
            for (int i = 1; i < path.Length; i++)
                if (DragDelta != null) DragDelta(sender, new DragDeltaGestureEventArgs { Position = path[i], HorizontalChange = path[i].X - path[i - 1].X, VerticalChange = path[i].Y - path[i - 1].Y });
            var last = path[path.Length - 1];
            if (DragCompleted != null) DragCompleted(sender, new DragCompletedGestureEventArgs { Position = last, HorizontalChange = last.X - path[0].X, VerticalChange = last.Y - path[0].Y });
        }
    }

    public class GestureEventArgs : System.Windows.Input.GestureEventArgs
    {
        internal new Point Position { get { return base.Position; } set { base.Position = value; } }
    }

    public class DragStartedGestureEventArgs : GestureEventArgs { }

    public class DragDeltaGestureEventArgs : GestureEventArgs
    {
        public double HorizontalChange { get; internal set; }
        public double VerticalChange { get; internal set; }
    }

    public class DragCompletedGestureEventArgs : GestureEventArgs
    {
        public double HorizontalChange { get; internal set; }
        public double VerticalChange { get; internal set; }
    }

    public static class GestureService
    {
        public static readonly DependencyProperty GestureListenerProperty = DependencyProperty.RegisterAttached("GestureListener", typeof(GestureListener), typeof(GestureService), null);
        public static GestureListener GetGestureListener(DependencyObject obj)
        {
            var l = (GestureListener)obj.GetValue(GestureListenerProperty);
            if (l == null) { l = new GestureListener(); obj.SetValue(GestureListenerProperty, l); }
            return l;
        }
        public static void SetGestureListener(DependencyObject obj, GestureListener value) { obj.SetValue(GestureListenerProperty, value); }
        internal static GestureListener Find(DependencyObject obj) { return (GestureListener)obj.GetValue(GestureListenerProperty); }
    }

    public class ListPicker : Selector
    {
        /// <summary>A tap on an item picks it.</summary>
        public ListPicker() { Tap += (s, e) => { var item = ItemOf(e.OriginalSource as DependencyObject); if (item != this) SelectedItem = item; }; }
        public object Header { get; set; }
    }

}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode { Enabled, Disabled }
    public enum ApplicationBarMode { Default, Minimized }

    public class LaunchingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { public bool IsApplicationInstancePreserved { get; internal set; } }
    public class DeactivatedEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public static PhoneApplicationService Current { get; private set; }
        public PhoneApplicationService() { Current = this; State = new Dictionary<string, object>(); }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public IDictionary<string, object> State { get; private set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        public void RaiseLaunching() { if (Launching != null) Launching(this, new LaunchingEventArgs()); }
        /// <summary>
        /// Every activation here reports the app instance as preserved; on a phone the flag is
        /// false when the app was tombstoned and its in-memory state was lost.
        /// </summary>
        public void RaiseActivated() { if (Activated != null) Activated(this, new ActivatedEventArgs { IsApplicationInstancePreserved = true }); }
        /// <summary>Deactivated, then the settings are written as the phone does when the app leaves.</summary>
        public void RaiseDeactivated()
        {
            if (Deactivated != null) Deactivated(this, new DeactivatedEventArgs());
            IsolatedStorageSettings.ApplicationSettings.Save();
        }
        /// <summary>Closing, then the settings are written as the phone does when the app closes.</summary>
        public void RaiseClosing()
        {
            if (Closing != null) Closing(this, new ClosingEventArgs());
            IsolatedStorageSettings.ApplicationSettings.Save();
        }
    }

    public class ProgressIndicator : DependencyObject
    {
        public bool IsVisible { get; set; }
        public bool IsIndeterminate { get; set; }
        public string Text { get; set; }
        public double Value { get; set; }
    }

    public static class SystemTray
    {
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.RegisterAttached("IsVisible", typeof(bool), typeof(SystemTray), new PropertyMetadata(true));
        public static ProgressIndicator ProgressIndicator { get; set; }
        public static bool IsVisible { get; set; }
        public static void SetIsVisible(DependencyObject element, bool value) { element.SetValue(IsVisibleProperty, value); }
        public static bool GetIsVisible(DependencyObject element) { return (bool)element.GetValue(IsVisibleProperty); }
    }

    public interface IApplicationBarMenuItem
    {
        string Text { get; set; }
        bool IsEnabled { get; set; }
        event EventHandler Click;
    }

    public interface IApplicationBarIconButton : IApplicationBarMenuItem
    {
        Uri IconUri { get; set; }
    }

    public interface IApplicationBar
    {
        bool IsVisible { get; set; }
        bool IsMenuEnabled { get; set; }
        IList Buttons { get; }
        IList MenuItems { get; }
    }

    public class ApplicationBarMenuItem : IApplicationBarMenuItem
    {
        public string Text { get; set; }
        public bool IsEnabled { get; set; }
        public event EventHandler Click;
        public ApplicationBarMenuItem() { IsEnabled = true; }
        /// <summary>What the user's tap does.</summary>
        public void PerformClick() { if (IsEnabled && Click != null) Click(this, EventArgs.Empty); }
    }

    public class ApplicationBarIconButton : ApplicationBarMenuItem, IApplicationBarIconButton
    {
        public Uri IconUri { get; set; }
    }

    [System.Windows.Markup.ContentProperty("Buttons")]
    public class ApplicationBar : IApplicationBar
    {
        private readonly ArrayList buttons = new ArrayList();
        private readonly ArrayList menuItems = new ArrayList();
        public ApplicationBar() { IsVisible = true; }
        public bool IsVisible { get; set; }
        public bool IsMenuEnabled { get; set; }
        public double Opacity { get; set; }
        public ApplicationBarMode Mode { get; set; }
        public IList Buttons { get { return buttons; } }
        public IList MenuItems { get { return menuItems; } }
    }

}

namespace Microsoft.Phone.Tasks
{
    public enum MarketplaceContentType { Applications = 1, Music = 2 }

    public class EmailComposeTask
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// No e-mail composer opens here; the message is only written through PhoneOutput. On a
        /// phone, Show opens the compose screen for the user to edit and send.
        /// </summary>
        public void Show() { Microsoft.Phone.PhoneOutput.Show("E-mail: to " + To + ", subject \"" + Subject + "\"" + (string.IsNullOrEmpty(Body) ? "" : ", body \"" + Body + "\"")); }
    }

    public class MarketplaceSearchTask
    {
        public MarketplaceContentType ContentType { get; set; }
        public string SearchTerms { get; set; }
        /// <summary>
        /// Like the other tasks in this namespace, it prints a line through PhoneOutput instead of
        /// opening the Store app, so nothing on the screen changes and the app is not deactivated.
        /// </summary>
        public void Show() { Microsoft.Phone.PhoneOutput.Show("Store: search " + ContentType + " for \"" + SearchTerms + "\""); }
    }

    public class MarketplaceReviewTask
    {
        public void Show() { Microsoft.Phone.PhoneOutput.Show("Store: review page of this app"); }
    }

    public class MarketplaceDetailTask
    {
        public MarketplaceContentType ContentType { get; set; }
        public string ContentIdentifier { get; set; }
        public void Show() { Microsoft.Phone.PhoneOutput.Show("Store: detail page of " + ContentType + " \"" + ContentIdentifier + "\""); }
    }

}

namespace Microsoft.Devices
{
    public class VibrateController
    {
        private static readonly VibrateController instance = new VibrateController();
        public static VibrateController Default { get { return instance; } }
        /// <summary>
        /// No vibration happens here: Start writes the whole-millisecond duration through
        /// PhoneOutput, so 1.5 seconds prints as "Vibrate: 1500 ms".
        /// </summary>
        public void Start(TimeSpan duration) { Microsoft.Phone.PhoneOutput.Show("Vibrate: " + (int)duration.TotalMilliseconds + " ms"); }
        /// <summary>
        /// Stop does nothing, because nothing is running to stop.
        /// </summary>
        public void Stop() { }
    }
}

namespace System.IO.IsolatedStorage
{
    /// <summary>
    /// The application's settings: kept in memory, written to the isolated store by Save() (and by
    /// the phone when the app is deactivated or closes), read back at the next start.
    /// </summary>
    public sealed class IsolatedStorageSettings : IEnumerable<KeyValuePair<string, object>>
    {
        private const string FileName = "__ApplicationSettings";
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings ?? (applicationSettings = Load()); }
        }

        /// <summary>Forgets the in-memory settings, as a new start of the phone does.</summary>
        public static void Reset() { applicationSettings = null; }

        public int Count { get { return values.Count; } }
        public ICollection<string> Keys { get { return values.Keys; } }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public void Add(string key, object value) { values.Add(key, value); }
        public bool Contains(string key) { return values.ContainsKey(key); }
        public bool Remove(string key) { return values.Remove(key); }
        public void Clear() { values.Clear(); }

        public bool TryGetValue<T>(string key, out T value)
        {
            object v;
            if (values.TryGetValue(key, out v) && v is T)
            {
                value = (T)v;
                return true;
            }
            value = default(T);
            return false;
        }

        public void Save()
        {
            // Each value is written as its assembly-qualified type name plus its System.Text.Json
            // text, and entries with null values are left out, so those keys are gone after a
            // reload. The phone class writes its settings with DataContractSerializer instead.
            var entries = values.Where(v => v.Value != null).ToDictionary(v => v.Key, v => new[] { v.Value.GetType().AssemblyQualifiedName, JsonSerializer.Serialize(v.Value, v.Value.GetType()) });
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var stream = store.OpenFile(FileName, FileMode.Create))
                JsonSerializer.Serialize(stream, entries);
        }

        private static IsolatedStorageSettings Load()
        {
            var settings = new IsolatedStorageSettings();
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(FileName)) return settings;
                using (var stream = store.OpenFile(FileName, FileMode.Open))
                {
                    var entries = JsonSerializer.Deserialize<Dictionary<string, string[]>>(stream);
                    foreach (var e in entries)
                    {
                        // A stored type name that no longer resolves returns null here, and that
                        // entry is skipped quietly rather than failing the whole load.
                        var type = Type.GetType(e.Value[0]);
                        if (type != null) settings.values[e.Key] = JsonSerializer.Deserialize(e.Value[1], type);
                    }
                }
            }
            return settings;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return values.GetEnumerator(); }
    }
}
