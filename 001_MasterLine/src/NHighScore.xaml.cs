/*
 * Shows one game type's scores: its five local best entries and three online leaderboards (daily,
 * weekly, overall) that load page by page. The game type travels through a static field that
 * NavigateToNHighscore sets before navigating, and OnNavigatedTo reads it, going back or home when
 * it was never set. Init creates the three collections and then one NHighScoreItem per scope. Each
 * item asks OnlineHighScoreManager for its page count, and its callback loads the first page.
 * Further pages are requested when a list reports it has scrolled to its end, and results are
 * appended through the UI dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;
using Master_Line.Logic;
using Master_Line.HighScore;
using CALSARIO.Library;
using ProgressHelper = CALSARIO.Library.ProgressHelper;
using Mogade;

namespace Master_Line
{
    public partial class NHighScore : PhoneApplicationPage
    {
        /// <summary>
        /// Pages one leaderboard scope into a collection it is given. countPages stays -1 until a
        /// positive page count arrives, currentPage counts pages already requested, and number is
        /// the running rank given to each added score.
        /// </summary>
        public class NHighScoreItem
        {
            private GameType GameType
            {
                get;
                set;
            }
            private ObservableCollection<ExtScoreItem> Collection
            {
                get;
                set;
            }
            private LeaderboardScope Scope
            {
                get;
                set;
            }
            private int loadPerCycle    = SettingsManager.Instance.HighScoreRecordsToDisplay;
            private int countPages      = -1;
            private bool isInLoading    = false;
            private int currentPage     = 0;
            private int number          = 0;
            /// <summary>
            /// The collection is stored before the page-count request is issued, so it is ready
            /// when the callback fills the first page.
            /// </summary>
            public NHighScoreItem(GameType gameType, LeaderboardScope scope, ObservableCollection<ExtScoreItem> oc)
            {
                GameType    = gameType;
                Collection  = oc;
                Scope       = scope;
                OnlineHighScoreManager.GetPages(gameType, CallbackOnGettingPages, scope);
            }

            public bool HasMore()
            {
                // -1 covers both a count not yet received and a non-positive count from the
                // callback, so nothing loads in either case.
                if (countPages == -1 || countPages == 0)
                    return false;
                // Example: with countPages 3, after the third LoadNext currentPage is 3 and
                // loading stops.
                if (currentPage == countPages)
                    return false;
                return true;
            }

            private void CallbackOnGettingPages(GameType gameType, int count)
            {
                // A zero or negative count is stored as -1 and no page is requested, so HasMore
                // stays false.
                if (count <= 0)
                {
                    countPages = -1;
                }
                else
                {
                    countPages = count;
                    // Only the first page loads automatically; later pages wait for a
                    // scroll-to-end event.
                    LoadNext();
                }
            }

            public void LoadNext()
            {
                // While a page is pending, isInLoading makes repeated calls do nothing.
                if (HasMore() && !isInLoading)
                {
                    isInLoading = true;
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        ProgressHelper.Show();
                    });
                    // currentPage is incremented before the request, so the first call asks for
                    // page 1, and the counter advances even if that page comes back empty or null.
                    OnlineHighScoreManager.GetLeaderBoardAsyncPage(GameType, ++currentPage, (gameType, scores, page) =>
                    {
                        // Results are applied through the dispatcher, which runs them on the UI
                        // thread where the collection and progress indicator are used.
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            if (scores != null && scores.Scores != null && scores.Scores.Count > 0)
                            {
                                foreach (var o in scores.Scores)
                                {                                   
                                    // number continues across pages: if page 1 adds 10 scores
                                    // ranked 1 to 10, page 2 starts at 11.
                                    Collection.Add(new ExtScoreItem(o, ++number));
                                }
                            }
                            // The flag is cleared whether or not scores arrived, so an empty page
                            // does not block later calls.
                            isInLoading = false;
                            ProgressHelper.Hide();
                        });
                    }, Scope);
                }
            }
        }

        /// <summary>
        /// Wraps a leaderboard Score with its position in the list, exposing read-only pass-through
        /// properties for display.
        /// </summary>
        public class ExtScoreItem
        {
            private Score Score{get; set;}
            public int Number{get; private set;}
            public ExtScoreItem(Score score, int number)
            {
                Score   = score;
                Number  = number;
            }

            public string Data
            {
                get {return Score.Data;}
            }

            public DateTime Dated
            {
                get { return Score.Dated; }
            }

            public int Points
            {
                get { return Score.Points; }
            }

            public string UserName
            {
                get { return Score.UserName; }
            }
        }

        /// <summary>
        /// Carries the game type from NavigateToNHighscore to OnNavigatedTo; it is not cleared
        /// afterwards, so it keeps the last value for later visits.
        /// </summary>
        private static GameType? gameTypeParameter = null;

        public static void NavigateToNHighscore(GameType gameType, NavigationService ns)
        {
            gameTypeParameter = gameType;
            ns.Navigate(new Uri("/NHighScore.xaml", UriKind.Relative));
        }

        public NHighScore()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Arriving without NavigateToNHighscore having been called leaves nothing to show, so
            // the page leaves at once.
            if (gameTypeParameter ==null)
            {
                NavigationService.NavigateBackOrHome();
            }
            else
            {
                Init(gameTypeParameter.Value);
            }
            base.OnNavigatedTo(e);
        }

        public GameType GameType
        {
            get;
            private set;
        }
        public ObservableCollection<ExtScoreItem> DaylyList { get; private set; }
        public ObservableCollection<ExtScoreItem> WeeklyList { get; private set; }
        public ObservableCollection<ExtScoreItem> OverallList { get; private set; }
        private NHighScoreItem DaylyItem { get; set; }
        private NHighScoreItem WeeklyItem { get; set; }
        private NHighScoreItem OverallItem { get; set; }
        
        private void Init(GameType gameType)
        {
            // The indicator shown here is hidden again at the end of LoadOnlinePages, once
            // requests are issued rather than answered; each NHighScoreItem shows its own while a
            // page loads.
            ProgressHelper.Show();
            DaylyList    = new ObservableCollection<ExtScoreItem>();
            WeeklyList  = new ObservableCollection<ExtScoreItem>();
            OverallList    = new ObservableCollection<ExtScoreItem>();
            GameType    = gameType;

            // Timed and untimed variants share one icon, as do rotated and auto-rotate variants;
            // any other game type leaves all icons as they are.
            switch (gameType)
            {
                case GameType.ML_Easy: IconEasyNormal.Visibility = System.Windows.Visibility.Visible;
                    break;
                case GameType.ML_Easy_Time: IconEasyNormal.Visibility = System.Windows.Visibility.Visible;
                    break;
                case GameType.ML_Normal: IconNormalNormal.Visibility = System.Windows.Visibility.Visible;
                    break;
                case GameType.ML_Normal_Time: IconNormalNormal.Visibility = System.Windows.Visibility.Visible;
                    break;
                case GameType.ML_Hard: IconHardNormal.Visibility = System.Windows.Visibility.Visible;
                    break;
                case GameType.ML_Hard_Time: IconHardNormal.Visibility = System.Windows.Visibility.Visible;
                    break;
                case GameType.ML_Rotated_Easy: IconEasyRotate.Visibility = System.Windows.Visibility.Visible;
                    break;
                case GameType.ML_Rotated_Normal: IconNormalRotate.Visibility = System.Windows.Visibility.Visible;
                    break;
                case GameType.ML_Auto_Rotate_Easy: IconEasyRotate.Visibility = System.Windows.Visibility.Visible;
                    break;
                case GameType.ML_Auto_Rotate_Normal: IconNormalRotate.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
            SetHighScoreForGameType(gameType, HighScoreItems);
            LoadOnlinePages();
        }

        private void SetHighScoreForGameType(GameType gameType, HighScoreItemControl hs)
        {
            // Fills ranks 1 to 5 of the local list control from HighScoreManager for this game
            // type.
            hs.SetHighScoreItems(1, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(gameType, 1));
            hs.SetHighScoreItems(2, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(gameType, 2));
            hs.SetHighScoreItems(3, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(gameType, 3));
            hs.SetHighScoreItems(4, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(gameType, 4));
            hs.SetHighScoreItems(5, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(gameType, 5));
        }

        private void LoadOnlinePages()
        {
            // The collections must exist before this call, since each item keeps the one it is
            // given and fills it from its callbacks.
            DaylyItem     = new NHighScoreItem(GameType, LeaderboardScope.Daily, DaylyList);
            WeeklyItem   = new NHighScoreItem(GameType, LeaderboardScope.Weekly, WeeklyList);
            OverallItem    = new NHighScoreItem(GameType, LeaderboardScope.Overall, OverallList);
            ProgressHelper.Hide();
        }

        private void Pivot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Pivot.SelectedItem == PivotOnlineDayly)
            {
                return;
            }

            if (Pivot.SelectedItem == PivotOnlineWeekly)
            {
                return;
            }

            if (Pivot.SelectedItem == PivotOnlineOverall)
            {
                return;
            }
        }

        /// <summary>
        /// Each scroll handler serves one scope; LoadNext checks HasMore again and also ignores the
        /// call while a page is still loading.
        /// </summary>
        private void InfiniteList_ScrolledToEnd(object sender, EventArgs e)
        {
            if (DaylyItem.HasMore())
            {
                DaylyItem.LoadNext();
            }
        }

        private void InfiniteList_ScrolledToEnd_1(object sender, EventArgs e)
        {
            if (WeeklyItem.HasMore())
            {
                WeeklyItem.LoadNext();
            }
        }

        private void InfiniteList_ScrolledToEnd_2(object sender, EventArgs e)
        {
            if (OverallItem.HasMore())
            {
                OverallItem.LoadNext();
            }
        }
    }
}
