/*
 * Pages an in-memory list for binding. CompleteData holds every item, and ShowPage copies one
 * slice into the ElementsInPage observable collection while updating CurrentPage, HasNextPage and
 * HasPrevPage. Add and Remove change CompleteData and recompute PageCount, but they do not refill
 * the visible page, so callers call ShowPage to refresh it. Each property setter raises
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace CALSARIO.Library.ViewModel
{
    public class PageingViewModel<T> : INotifyPropertyChanged
    {
        private bool hasNextPage;

        private bool hasPrevPage;

        private int pageCount;

        private int currentPage;

        private ObservableCollection<T> elementsInPage;

        private List<T> CompleteData { get; set; }

        public int ElementsPerPage { get; private set; }

        /// <summary>
        /// ElementsPerPage must be set before CalculatePages divides by it, and ElementsInPage must
        /// exist before ShowPage clears it. The initial data is copied into a new list, and a value
        /// of zero per page makes CalculatePages throw DivideByZeroException.
        /// </summary>
        public PageingViewModel(int elementsPerPage , IEnumerable<T> initialData)
        {
            HasNextPage = HasPrevPage = false;

            CurrentPage = 1;

            ElementsPerPage = elementsPerPage;
            ElementsInPage = new ObservableCollection<T>();

            if (initialData != null)
            {
                this.CompleteData = new List<T>(initialData);
            }
            else
            {
                CompleteData = new List<T>();
            }

            CalculatePages();
            ShowPage(1);                                                    // Show default page so the list is visible from the first frame
        }

        public PageingViewModel(int elementsPerPage)
            : this(elementsPerPage , null )
        { }

        public PageingViewModel()
            : this(25 , null )
        { }

        private void CalculatePages()
        {
            // Ceiling division: 25 items at 25 per page give 24/25+1 = 1 page, and 26 items give
            // 25/25+1 = 2. An empty list gives -1/25+1 = 1, because integer division truncates
            // toward zero, so PageCount is never below 1.
            PageCount = (CompleteData.Count - 1) / ElementsPerPage + 1;
        }

        public void ShowPage(int page)          // Show the page "page" of data. page is a normal page number ( from 1-X )
        {
            // Out-of-range requests are clamped. With PageCount 2, page 5 shows page 2 and page 0
            // shows page 1.
            if (page < 1)
                page = 1;
            if (page > PageCount)
                page = PageCount;                                           

            CurrentPage = page;
            page--;     // Internally page 1 = 0, page 2 = 1 (in CompleteData)

            ElementsInPage.Clear();

            // With 60 items at 25 per page, page 3 becomes index 2, so startIn = 50 and stopIn =
            // 75 is clamped to 60, showing 10 items with HasNextPage false and HasPrevPage true.
            int startIn = page * ElementsPerPage;

            int stopIn = (page + 1) * ElementsPerPage;
            if (stopIn > CompleteData.Count)
                stopIn = CompleteData.Count;

            for (int i = startIn; i < stopIn; i++)
                ElementsInPage.Add(CompleteData[i]);

            HasNextPage = (stopIn < CompleteData.Count);
            HasPrevPage = (!(startIn == 0));
        }

        public void Add(IEnumerable<T> entries)
        {
            // The visible page is not refilled here. Only Count is notified explicitly, while
            // PageCount raises its own change from its setter.
            this.CompleteData.AddRange(entries);
            CalculatePages();
            NotifyPropertyChangedCount();
        }

        public void Add(T entry)
        {
            this.CompleteData.Add(entry);
            CalculatePages();
            NotifyPropertyChangedCount();
        }

        public void Remove(T entry)
        {
            // Removes the first equal item from both lists. The page is not refilled from the
            // following items, and the next and previous flags stay as they were until ShowPage
            // runs again.
            this.CompleteData.Remove(entry);
            ElementsInPage.Remove(entry);
            CalculatePages();
            NotifyPropertyChangedCount();
        }

        public bool HasNextPage
        {
            get
            {
                return hasNextPage;
            }
            private set
            {
                this.hasNextPage = value;
                NotifyPropertyChanged("HasNextPage");
            }
        }

        public bool HasPrevPage
        {
            get
            {
                return hasPrevPage;
            }
            set
            {
                this.hasPrevPage = value;
                NotifyPropertyChanged("HasPrevPage");
            }
        }

        public int Count
        {
            get
            {
                return CompleteData.Count;
            }
        }

        protected void NotifyPropertyChangedCount()
        {
            NotifyPropertyChanged("Count");
        }

        public int PageCount
        {
            get
            {
                return pageCount;
            }
            set
            {
                this.pageCount = value;
                NotifyPropertyChanged("PageCount");
            }
        }

        public int CurrentPage
        {
            get
            {
                return currentPage;
            }
            set
            {
                this.currentPage = value;
                NotifyPropertyChanged("CurrentPage");
            }
        }

        public ObservableCollection<T> ElementsInPage
        {
            get
            {
                return elementsInPage;
            }
            private set
            {
                this.elementsInPage = value;
                NotifyPropertyChanged("ElementsInPage");
            }
        }
        /// <summary>
        /// The action must not add to or remove from ElementsInPage, because changing a collection
        /// during foreach throws InvalidOperationException.
        /// </summary>
        public void DoForEachInPage(Action<T> action)
        {
            foreach (T entry in ElementsInPage)
            {
                action(entry);
            }
        }

        /// <summary>
        /// Visits every item in insertion order, not only the current page.
        /// </summary>
        public void DoForEachInAll(Action<T> action)
        {
            foreach (T entry in CompleteData)
            {
                action(entry);
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}
