// Stand-in plumbing for the phone host (stubs/Phone): the element tree as the phone walks it, and
// the touch and key input it routes to elements (bubbling up the tree, as on the device).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Microsoft.Phone
{
    public static class HostServices
    {
        public static IEnumerable<DependencyObject> Children(DependencyObject d) { return Tree.ChildrenOf(d); }

        public static DependencyObject Parent(DependencyObject d)
        {
            var fe = d as FrameworkElement;
            return fe == null ? null : fe.Parent ?? fe.TemplatedParent;
        }

        /// <summary>Loads a tree shown by the host: templates applied, bindings refreshed, Loaded raised.</summary>
        public static void Load(DependencyObject d)
        {
            Tree.Load(d);
            Tree.RefreshBindings(d);
        }

        private static IEnumerable<UIElement> Route(UIElement source)
        {
            for (DependencyObject d = source; d != null; d = Parent(d))
                if (d is UIElement) yield return (UIElement)d;
        }

        /// <summary>A finger taps the element: MouseLeftButtonDown, MouseLeftButtonUp, then Tap, each bubbling.</summary>
        public static void RaiseTap(UIElement source)
        {
            if (source == null) return;
            var down = new MouseButtonEventArgs { OriginalSource = source };
            foreach (var e in Route(source)) { if (down.Handled) break; e.RaiseMouseLeftButtonDown(down); }
            var up = new MouseButtonEventArgs { OriginalSource = source };
            foreach (var e in Route(source)) { if (up.Handled) break; e.RaiseMouseLeftButtonUp(up); }
            var tap = new Microsoft.Phone.Controls.GestureEventArgs { OriginalSource = source };
            foreach (var e in Route(source))
            {
                if (tap.Handled) break;
                e.RaiseTap(tap);
                var listener = Microsoft.Phone.Controls.GestureService.Find(e);
                if (listener != null) listener.RaiseTap(e, tap);
            }
        }

        /// <summary>A finger slides over the elements in turn and then off: MouseEnter and MouseLeave on each element it enters and leaves.</summary>
        public static void RaiseSlide(params UIElement[] path)
        {
            var under = new List<UIElement>();
            foreach (var target in path.Concat(new UIElement[] { null }))
            {
                var now = target == null ? new List<UIElement>() : Route(target).ToList();
                foreach (var e in under.Where(x => !now.Contains(x))) e.RaiseMouseLeave(new MouseEventArgs { OriginalSource = e });
                foreach (var e in Enumerable.Reverse(now).Where(x => !under.Contains(x))) e.RaiseMouseEnter(new MouseEventArgs { OriginalSource = target });
                under = now;
            }
        }

        /// <summary>A finger drags through several points over the element, in one drag.</summary>
        public static void RaiseDrag(UIElement source, params Point[] path)
        {
            foreach (var e in Route(source))
            {
                var listener = Microsoft.Phone.Controls.GestureService.Find(e);
                if (listener != null) { listener.RaiseDrag(e, path); return; }
            }
        }

        /// <summary>True while a storyboard that repeats forever animates the object.</summary>
        public static bool IsAnimated(DependencyObject d)
        {
            lock (System.Windows.Media.Animation.Storyboard.Running)
                return System.Windows.Media.Animation.Storyboard.Running.Any(sb => sb.Animates(d));
        }

        public static void RaiseKeyDown(UIElement source, Key key)
        {
            var args = new KeyEventArgs { Key = key, OriginalSource = source };
            foreach (var e in Route(source)) { if (args.Handled) break; e.RaiseKeyDown(args); }
        }
    }
}
