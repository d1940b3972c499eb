// Stand-in for the Silverlight for Windows Phone runtime core: dependency properties, the one UI
// dispatcher with its timers and running storyboards, and the deployment. Plain: values are kept,
// callbacks are called on a change, nothing is drawn.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public class PropertyMetadata
    {
        public object DefaultValue { get; private set; }
        public PropertyChangedCallback PropertyChangedCallback { get; private set; }
        internal bool HasDefault;
        public PropertyMetadata(object defaultValue) { DefaultValue = defaultValue; HasDefault = true; }
        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback) { PropertyChangedCallback = propertyChangedCallback; }
        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback) : this(defaultValue) { PropertyChangedCallback = propertyChangedCallback; }
    }

    public class DependencyPropertyChangedEventArgs : EventArgs
    {
        public DependencyProperty Property { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
        public DependencyPropertyChangedEventArgs(DependencyProperty property, object oldValue, object newValue)
        { Property = property; OldValue = oldValue; NewValue = newValue; }
    }

    public sealed class DependencyProperty
    {
        private static readonly List<DependencyProperty> all = new List<DependencyProperty>();
        public static readonly object UnsetValue = new object();
        public string Name { get; private set; }
        public Type PropertyType { get; private set; }
        public Type OwnerType { get; private set; }
        public bool IsAttached { get; private set; }
        internal PropertyMetadata Metadata;
        internal bool Inherits;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            var dp = new DependencyProperty { Name = name, PropertyType = propertyType, OwnerType = ownerType, Metadata = typeMetadata };
            lock (all)
            {
                // As Silverlight does, a name is registered once per owner type.
                if (all.Any(p => p.OwnerType == ownerType && p.Name == name)) throw new ArgumentException("Value does not fall within the expected range.");
                all.Add(dp);
            }
            return dp;
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            var dp = Register(name, propertyType, ownerType, defaultMetadata);
            dp.IsAttached = true;
            return dp;
        }

        internal static DependencyProperty Find(Type type, string name)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            for (Type t = type; t != null; t = t.BaseType)
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                lock (all)
                {
                    var dp = all.FirstOrDefault(p => p.OwnerType == t && p.Name == name);
                    if (dp != null) return dp;
                }
            }
            return null;
        }

        internal object GetDefault()
        {
            if (Metadata != null && Metadata.HasDefault) return Metadata.DefaultValue;
            return PropertyType.IsValueType && Nullable.GetUnderlyingType(PropertyType) == null ? Activator.CreateInstance(PropertyType) : null;
        }

        public override string ToString() { return OwnerType.Name + "." + Name; }
    }

    public abstract class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();
        /// <summary>Raised after any dependency property of this object changed (bindings listen).</summary>
        internal event Action<DependencyObject, DependencyProperty> DependencyPropertyChanged;

        public Threading.Dispatcher Dispatcher { get { return Deployment.Current.Dispatcher; } }

        public bool CheckAccess() { return Dispatcher.CheckAccess(); }

        public object GetValue(DependencyProperty dp)
        {
            object v;
            if (values.TryGetValue(dp, out v)) return v;
            if (dp.Inherits)
            {
                var parent = InheritanceParent;
                if (parent != null) return parent.GetValue(dp);
            }
            return dp.GetDefault();
        }

        internal virtual DependencyObject InheritanceParent { get { return null; } }

        public object ReadLocalValue(DependencyProperty dp)
        {
            object v;
            return values.TryGetValue(dp, out v) ? v : DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// No thread or type check is made here. Silverlight throws UnauthorizedAccessException for
        /// a set made off the UI thread, and ArgumentException for a value of the wrong type. This
        /// stub stores any value from any thread.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            object old = GetValue(dp);
            values[dp] = value;
            if (!Equals(old, value))
                OnDependencyPropertyChanged(dp, old, value);
        }

        public void ClearValue(DependencyProperty dp)
        {
            object old = GetValue(dp);
            values.Remove(dp);
            object now = GetValue(dp);
            if (!Equals(old, now))
                OnDependencyPropertyChanged(dp, old, now);
        }

        internal virtual void OnDependencyPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            if (dp.Metadata != null && dp.Metadata.PropertyChangedCallback != null)
                dp.Metadata.PropertyChangedCallback(this, new DependencyPropertyChangedEventArgs(dp, oldValue, newValue));
            var h = DependencyPropertyChanged;
            if (h != null) h(this, dp);
        }
    }

    public class Deployment : DependencyObject
    {
        private static readonly Deployment current = new Deployment();
        private readonly Threading.Dispatcher dispatcher = new Threading.Dispatcher();
        public static Deployment Current { get { return current; } }
        public new Threading.Dispatcher Dispatcher { get { return dispatcher; } }
    }
}

namespace System.Windows.Threading
{
    public class DispatcherOperation
    {
    }

    /// <summary>
    /// The one UI queue. BeginInvoke queues from any thread; the host pumps: queued work, due timers
    /// and begun storyboards run on the pumping thread.
    /// </summary>
    public class Dispatcher
    {
        private readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        internal readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();
        internal readonly List<System.Windows.Media.Animation.Storyboard> Storyboards = new List<System.Windows.Media.Animation.Storyboard>();
        private Thread uiThread;
        private int outsideWork;

        /// <summary>Exceptions thrown by queued work, after Application.UnhandledException left them unhandled.</summary>
        public readonly List<Exception> UnhandledExceptions = new List<Exception>();

        /// <summary>
        /// Until some thread has called Pump, every thread gets true here, whereas Silverlight
        /// answers false on any thread but its UI thread.
        /// </summary>
        public bool CheckAccess() { return uiThread == null || Thread.CurrentThread == uiThread; }

        public DispatcherOperation BeginInvoke(Action a)
        {
            queue.Enqueue(a);
            return new DispatcherOperation();
        }

        public DispatcherOperation BeginInvoke(Delegate d, params object[] args)
        {
            queue.Enqueue(() => d.DynamicInvoke(args));
            return new DispatcherOperation();
        }

        /// <summary>Work running off the UI thread (web requests, threads) that will come back through the queue.</summary>
        public void BeginOutsideWork() { Interlocked.Increment(ref outsideWork); }
        public void EndOutsideWork() { Interlocked.Decrement(ref outsideWork); }
        public bool HasOutsideWork { get { return Volatile.Read(ref outsideWork) > 0; } }

        /// <summary>Runs queued work, begun storyboards and due timers once; returns how much ran.</summary>
        public int Pump()
        {
            // Silverlight's runtime drives its own message loop. In this stub, queued work,
            // storyboards and timers run only when the host calls Pump, and whichever thread calls
            // it becomes the UI thread from then on.
            uiThread = Thread.CurrentThread;
            int count = 0;
            for (int round = 0; round < 10000; round++)
            {
                int before = count;
                Action a;
                while (queue.TryDequeue(out a))
                {
                    count++;
                    Run(a);
                }
                var boards = Storyboards.ToList();
                Storyboards.Clear();
                foreach (var sb in boards)
                {
                    count++;
                    Run(sb.Complete);
                }
                var now = DateTime.UtcNow;
                foreach (var t in Timers.ToList())
                {
                    if (t.IsEnabled && t.Due <= now)
                    {
                        count++;
                        t.Due = now + (t.Interval > TimeSpan.Zero ? t.Interval : TimeSpan.FromMilliseconds(1));
                        Run(t.RaiseTick);
                    }
                }
                if (count == before) break;
            }
            return count;
        }

        /// <summary>Pumps until nothing is queued and no outside work is pending, at most the given time.</summary>
        public void PumpUntilIdle(TimeSpan max)
        {
            var end = DateTime.UtcNow + max;
            while (true)
            {
                int n = Pump();
                if (n == 0 && !HasOutsideWork && queue.IsEmpty) return;
                if (DateTime.UtcNow > end) return;
                if (n == 0) Thread.Sleep(2);
            }
        }

        /// <summary>Pumps for the given real time, so timers tick.</summary>
        public void PumpFor(TimeSpan time)
        {
            var end = DateTime.UtcNow + time;
            do
            {
                if (Pump() == 0) Thread.Sleep(5);
            } while (DateTime.UtcNow < end);
            Pump();
        }

        /// <summary>
        /// In Silverlight, an exception that Application.UnhandledException leaves unhandled ends
        /// the phone app. Here it is only added to UnhandledExceptions, and pumping goes on.
        /// </summary>
        internal void Run(Action a)
        {
            try
            {
                a();
            }
            catch (Exception ex)
            {
                if (ex is System.Reflection.TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                var app = Application.Current;
                if (app == null || !app.RaiseUnhandledException(ex))
                    UnhandledExceptions.Add(ex);
            }
        }
    }

    public class DispatcherTimer
    {
        internal DateTime Due;
        public TimeSpan Interval { get; set; }
        public bool IsEnabled { get; private set; }
        public event EventHandler Tick;

        public void Start()
        {
            var d = Deployment.Current.Dispatcher;
            Due = DateTime.UtcNow + Interval;
            IsEnabled = true;
            if (!d.Timers.Contains(this)) d.Timers.Add(this);
        }

        public void Stop()
        {
            IsEnabled = false;
            Deployment.Current.Dispatcher.Timers.Remove(this);
        }

        internal void RaiseTick()
        {
            var h = Tick;
            if (h != null) h(this, EventArgs.Empty);
        }
    }
}
