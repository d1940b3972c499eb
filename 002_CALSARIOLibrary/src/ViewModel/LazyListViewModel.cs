/*
 * Pages a fixed list into an observable collection for display, adding ItemsToLoad items on each
 * LoadNext call. CompleteData holds every item and ViewData holds the loaded prefix. currentIndex
 * marks where the next page starts, and Remove adjusts it so both lists stay aligned.
 * CompletelyLoaded and its visibility form notify listeners when loading reaches the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace CALSARIO.Library.ViewModel
{
    public class LazyListViewModel<T> : INotifyPropertyChanged
    {
        public int ItemsToLoad { get; private set; }
        int currentIndex;

        private List<T> CompleteData { get; set; }
        private ObservableCollection<T> viewData;

        public LazyListViewModel(int itemsToLoad = 10, IEnumerable<T> initialList = null)
        {
            CompletelyLoaded = false;
            ViewData = new ObservableCollection<T>();
            CompleteData = new List<T>();
            ItemsToLoad = itemsToLoad;

            if (initialList != null)
            {
                CompleteData.AddRange(initialList);
            }
        }

        /// <summary>
        /// With 25 items and ItemsToLoad 10, three calls add items 0-9, 10-19 and 20-24, and the
        /// third call sets CompletelyLoaded. For an empty list the early return leaves
        /// CompletelyLoaded false.
        /// </summary>
        public void LoadNext()
        {
            if (currentIndex >= CompleteData.Count) return;

            int start = currentIndex;
            int next = currentIndex + ItemsToLoad;
            if (next >= CompleteData.Count)
            {
                next = CompleteData.Count;
            }

            currentIndex = next;

            for (int i = start; i < next; i++)
            {
                ViewData.Add(CompleteData[i]);
            }

            CompletelyLoaded = currentIndex >= CompleteData.Count;
        }

        public ObservableCollection<T> ViewData
        {
            get { return viewData; }
            private set
            {
                viewData = value;
                NotifyPropertyChanged("ViewData");
            }
        }

        public void Remove(T entry)
        {
            // ViewData holds the first currentIndex items of CompleteData, so removing one shifts
            // the rest left by one. Decrementing keeps the next page starting at the right item:
            // with 10 loaded and one removed, currentIndex becomes 9, where the old 11th item now
            // sits. CompletelyLoaded is not recomputed here.
            if (ViewData.Contains(entry))
            {
                ViewData.Remove(entry);
                currentIndex--;
            }
            if (CompleteData.Contains(entry))
            {
                CompleteData.Remove(entry);
            }
        }

        public void DoForEachInView(Action<T> action)
        {
            // The action must not add to or remove from ViewData, for example through Remove,
            // because changing a collection during foreach throws.
            foreach (var entry in ViewData)
            {
                action(entry);
            }
        }

        public void DoForEachInAll(Action<T> action)
        {
            foreach (var entry in CompleteData)
            {
                action(entry);
            }
        }

        private bool completelyLoaded;
        public bool CompletelyLoaded
        {
            get
            {
                return completelyLoaded;
            }
            set
            {
                if (value != completelyLoaded)
                {
                    completelyLoaded = value;
                    NotifyPropertyChanged("CompletelyLoaded");
                    // CompletelyLoadedToVisibility has no setter of its own, so its change is
                    // announced here together with CompletelyLoaded.
                    NotifyPropertyChanged("CompletelyLoadedToVisibility");
                }
            }
        }

        public Visibility CompletelyLoadedToVisibility
        {
            get
            {
                return CompletelyLoaded ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        #region INotifyPropertyChanged Members

        protected void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
