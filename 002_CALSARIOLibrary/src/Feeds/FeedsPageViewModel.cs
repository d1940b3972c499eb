/*
 * Loads news from two feeds in turn, a general feed and then an app-specific one, keeping only
 * entries in the requested language. AllEntries holds the full list under a lock, while
 * FeedEntries is the bound collection, filled on the UI dispatcher as entries arrive and rebuilt
 * by the two filter methods. A BackgroundWorker runs the load and blocks until the second feed's
 * callback finishes, so its completion handler runs only after both feeds are processed. The
 * isInProgress flag turns overlapping load calls into no-ops.
 */
using System.Collections.Generic;

using System.Collections.ObjectModel;

using System.ComponentModel;


using System.Windows;

using CALSARIO.Library.Controls.InputBoard;



namespace CALSARIO.Library.Feeds

{
    public class FeedsPageViewModel : ViewModel.ViewModelBase

    {

        /// <summary>

        /// Aid to disable multiple feed reading at the same time

        /// </summary>

        private bool isInProgress;



        public FeedsPageViewModel()

        {

            this.FeedEntries = new ObservableCollection<FeedEntry>();

            this.AllEntries = new List<FeedEntry>();

        }



        /// <summary>

        /// Startup method to read entries

        /// </summary>

        public void LoadFeedEntries(string appSymbol, Language appLanguage)

        {

            // A call made while a load is running returns at once and is not queued.
            if (!this.isInProgress)

            {

                this.isInProgress = true;

                ShowProgress(true);

                this.AllEntries.Clear();

                this.FeedEntries.Clear();

                var bw = new BackgroundWorker();

                bw.RunWorkerCompleted += (sender, args) =>

                {

                    HideProgress(false);

                    this.isInProgress = false;

                };

                bw.DoWork += delegate

                {

                    // Keeps DoWork from returning until the nested callback sets it; without the
                    // wait the completion handler would fire before any feed had been read.
                    var loaded = new System.Threading.ManualResetEvent(false);

                    var reader = new FeedReader();

                    reader.GetFeedsAsync(Consts.GetGeneralNewsUri(), (generalEntries) =>

                    {

                        AddLanguageItemsToAllEntries(appLanguage, generalEntries);

                        var appReader = new FeedReader();

                        // The app feed is requested only from inside the general feed's callback,
                        // so general entries are always added first.
                        appReader.GetFeedsAsync(Consts.GetSpecificNewsUri(appSymbol), (appEntries) =>

                         {

                             AddLanguageItemsToAllEntries(appLanguage, appEntries);

                             lock (this.AllEntries)

                             {

                                 // Sorting affects AllEntries only; FeedEntries keeps arrival
                                 // order until a filter method rebuilds it from the sorted list.
                                 AllEntries.Sort(FeedEntry.Comparer);

                             }

                             HideProgress(true);

                             loaded.Set();

                         });

                    });

                    loaded.WaitOne();

                };

                bw.RunWorkerAsync();



            }

        }



        private void AddEntryInDispatcher(FeedEntry entry)

        {            

            // Adds are marshalled to the UI thread because FeedEntries drives bound UI;
            // BeginInvoke is asynchronous, so entries can appear after the lock has been released.
            Deployment.Current.Dispatcher.BeginInvoke(

                () =>

                {

                    this.FeedEntries.Add(entry);

                });

        }



        private void AddLanguageItemsToAllEntries(Language language, List<FeedEntry> entries)

        {

            // A null list from a feed read is skipped rather than treated as an error.
            if (entries != null)

            {

                lock (this.AllEntries)

                {

                    foreach (var entry in entries)

                    {

                        if (entry.Language == language)

                        {

                            this.AllEntries.Add(entry);

                            AddEntryInDispatcher(entry);

                        }

                    }

                }

            }

        }



        /// <summary>
        /// Rebuilds the bound list from AllEntries in its current order; it changes FeedEntries
        /// directly, not through the dispatcher, so it is meant to run on the UI thread.
        /// </summary>
        public void FilterAppNews(string appSymbol)

        {

            this.FeedEntries.Clear();



            lock (this.AllEntries)

            {

                foreach (var entry in this.AllEntries)

                {

                    if (entry.TargetApplication == appSymbol)

                    {

                        this.FeedEntries.Add(entry);

                    }

                }

            }

        }

        public void FilterGeneralNews()

        {

            this.FeedEntries.Clear();



            lock (this.AllEntries)

            {

                foreach (var entry in this.AllEntries)

                {

                    if (entry.TargetApplication == Consts.AppSymbolGeneralNews)

                    {

                        this.FeedEntries.Add(entry);

                    }

                }

            }

        }



        /// <summary>
        /// Also serves as the lock object for every access from the feed callbacks and the filters.
        /// </summary>
        private List<FeedEntry> AllEntries { get; set; }



        public ObservableCollection<FeedEntry> FeedEntries { get; private set; }

    }

}
