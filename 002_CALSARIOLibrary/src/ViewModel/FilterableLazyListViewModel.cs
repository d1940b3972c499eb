/*
 * Holds a full item list, narrows it with an optional predicate and feeds the result into the
 * observable Items collection in batches, so a view can show a long list a few items at a time.
 * Filter rebuilds the list to show and loads ItemsToLoadInitial items; each LoadLazyNext appends
 * up to ItemsToLoadPerLazyStep more. ExistsMore, CountItems and IsInFilterState report progress,
 * count and filter state, with change notifications raised on filtering and loading.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using System;
using System.Linq;

namespace CALSARIO.Library.ViewModel
{
    public class FilterableLazyListViewModel<T> : INotifyPropertyChanged
    {
        private int itemsToLoadPerLazyStep = 10;

        public int ItemsToLoadPerLazyStep
        {
            get { return itemsToLoadPerLazyStep; }
            set { itemsToLoadPerLazyStep = value; }
        }

        private int itemsToLoadInitial = 10;

        public int ItemsToLoadInitial
        {
            get { return itemsToLoadInitial; }
            set { itemsToLoadInitial = value; }
        }

        private List<T> allItems;

        private readonly List<T> filteredItems = new List<T>();

        private readonly List<T> itemsToShow = new List<T>();
        public readonly ObservableCollection<T> Items = new ObservableCollection<T>();

        private int currentLastIndex;

        private State CurrentState;
        private enum State
        {
            Normal,
            Filtered,
        }

        /// <summary>
        /// Runs the initial filter here, so batch sizes set after construction only apply from the
        /// next Filter or LoadLazyNext.
        /// </summary>
        public FilterableLazyListViewModel(IEnumerable<T> elements = null)
        {
            if (elements == null)
            {
                allItems = new List<T>();
            }
            else
            {
                allItems = new List<T>(elements);
            }

            this.ResetFilter();
        }


        public void Init(IEnumerable<T> elements)
        {
            // Copies the elements; unlike the constructor it has no null branch, and the List
            // constructor throws on null.
            allItems = new List<T>(elements);
            this.ResetFilter();
        }


        private void Reset()
        {
            this.CurrentState = State.Normal;

            this.currentLastIndex = 0;

            this.filteredItems.Clear();
            this.itemsToShow.Clear();
        }

        public void Filter(Func<T, bool> filterFunction = null)
        {
            this.Reset();

            if (filterFunction == null)
            {
                this.itemsToShow.AddRange(allItems);
            }
            else
            {
                this.CurrentState = State.Filtered;
                // Materialises the predicate's matches once, so later loads do not call the
                // predicate again.
                this.filteredItems.AddRange(allItems.Where(filterFunction));
                this.itemsToShow.AddRange(filteredItems);
            }

            this.Items.Clear();
            this.Load(this.ItemsToLoadInitial);
            NotifyPropertyChanged("CountItems");
            NotifyPropertyChanged("IsInFilterState");
        }

        public void ResetFilter()
        {
            Filter();
        }

        public void LoadLazyNext()
        {
            this.Load(this.ItemsToLoadPerLazyStep);
        }

        /// <summary>
        /// Continues from Items.Count: with 25 items to show and both batch sizes 10, successive
        /// loads give 10, 20, then 25 items, and ExistsMore turns false at the last.
        /// </summary>
        private void Load(int count)
        {
            for (int i = this.Items.Count; i < this.itemsToShow.Count && count > 0; i++, count--)
            {
                this.Items.Add(this.itemsToShow[i]);
            }

            this.currentLastIndex = this.Items.Count - 1;
            NotifyPropertyChanged("ExistsMore");
        }

        public bool ExistsMore
        {
            get
            {
                // An empty list leaves currentLastIndex at -1, so this is false.
                return this.currentLastIndex < this.itemsToShow.Count-1;
            }
        }

        public int CountItems
        {
            get
            {
                // Counts all items passing the filter, not just those loaded.
                return this.itemsToShow.Count;
            }
        }

        public bool IsInFilterState
        {
            get
            {
                return CurrentState == State.Filtered;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }



    }



}
