/*
 * Fills the high-score page for ten game types. Each time the page is navigated to, it writes the
 * local top five of every type into its control, and hides the "deactivated" notices when online
 * scores are enabled. Selecting an online pivot tab requests that tab's leaderboards, at most once
 * per page instance. Each reply comes back through ShowLeaderBoard, which binds the scores on the
 * UI thread. pendingLeaderBoards counts unanswered requests across all tabs, so the shared
 * progress indicator is hidden only after the last reply.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;
using Master_Line.HighScore;
using Master_Line.Logic;
using CALSARIO.Library;
using System.IO.IsolatedStorage;
using Mogade;

namespace Master_Line
{
    public partial class HighScores : PhoneApplicationPage
    {
        /// <summary>
        /// Set when a tab's leaderboards are first requested, so going back to that tab never sends
        /// the requests again for this page instance.
        /// </summary>
        private bool loadedPivotNormal;
        private bool loadedPivotTime;
        private bool loadedPivotRotated;
        private bool loadedPivotAutoRotated;
        /// <summary>
        /// Leaderboard requests not yet answered, across all tabs; it is raised in
        /// Pivot_SelectionChanged and lowered in ShowLeaderBoard, and both run on the UI thread.
        /// </summary>
        private int pendingLeaderBoards;

        public HighScores()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Local scores are re-read on every navigation, so scores saved while the user was on
            // another page show up on return.
            SetHighScoreForGameType(GameType.ML_Easy, easy);
            SetHighScoreForGameType(GameType.ML_Normal, normal);
            SetHighScoreForGameType(GameType.ML_Hard, hard);

            SetHighScoreForGameType(GameType.ML_Easy_Time, easyTime);
            SetHighScoreForGameType(GameType.ML_Normal_Time, normalTime);
            SetHighScoreForGameType(GameType.ML_Hard_Time, hardTime);

            SetHighScoreForGameType(GameType.ML_Rotated_Easy, easyRotate);
            SetHighScoreForGameType(GameType.ML_Rotated_Normal, normalRotate);

            SetHighScoreForGameType(GameType.ML_Auto_Rotate_Easy, easyAutoRotate);
            SetHighScoreForGameType(GameType.ML_Auto_Rotate_Normal, normalAutoRotate);

            // When online scores are off, this code leaves the notices as they are.
            if (SettingsManager.Instance.GetUseOnlineHighscore())
            {
                DeactivatedNormalText.Visibility = System.Windows.Visibility.Collapsed;
                DeactivatedTimeText.Visibility = System.Windows.Visibility.Collapsed;
                DeactivatedRotateText.Visibility = System.Windows.Visibility.Collapsed;
                DeactivatedAutoRotateText.Visibility = System.Windows.Visibility.Collapsed;
            }

            base.OnNavigatedTo(e);
        }

        /// <summary>
        /// Fills ranks 1 to 5 of one control from the local manager; what an empty rank looks like
        /// depends on HighScoreItemForGameTypeAndRank.
        /// </summary>
        private void SetHighScoreForGameType(GameType gameType, HighScoreItemControl hs)
        {
            hs.SetHighScoreItems(1, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(gameType, 1));
            hs.SetHighScoreItems(2, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(gameType, 2));
            hs.SetHighScoreItems(3, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(gameType, 3));
            hs.SetHighScoreItems(4, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(gameType, 4));
            hs.SetHighScoreItems(5, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(gameType, 5));
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
        }

        private void Pivot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // With online scores off, changing tabs does nothing: no request is sent and the
            // loaded flags stay false, so turning the setting on later still loads each tab.
            if (SettingsManager.Instance.GetUseOnlineHighscore())
            {
                if (Pivot.SelectedItem as PivotItem == PivotOnline)
                {
                    if (!loadedPivotNormal)
                    {
                        // The flag is set before the requests go out, so selecting the tab again
                        // while they are still running does not send them twice.
                        loadedPivotNormal = true;

                        // The counter is raised by the full number of requests before any is sent.
                        // For example, opening this tab adds 3 and then opening the time tab adds
                        // 3 more, so the indicator hides only after all 6 replies have been
                        // handled.
                        pendingLeaderBoards += 3;
                        CALSARIO.Library.ProgressHelper.Show();
                        OnlineHighScoreManager.GetLeaderBoardsAsync(GameType.ML_Easy, ShowLeaderBoard, LeaderboardScope.Overall);
                        OnlineHighScoreManager.GetLeaderBoardsAsync(GameType.ML_Normal, ShowLeaderBoard, LeaderboardScope.Overall);
                        OnlineHighScoreManager.GetLeaderBoardsAsync(GameType.ML_Hard, ShowLeaderBoard, LeaderboardScope.Overall);
                    }
                }
                else if (Pivot.SelectedItem as PivotItem == PivotOnlineTime)
                {
                    if (!loadedPivotTime)
                    {
                        loadedPivotTime = true;

                        pendingLeaderBoards += 3;
                        CALSARIO.Library.ProgressHelper.Show();
                        OnlineHighScoreManager.GetLeaderBoardsAsync(GameType.ML_Easy_Time, ShowLeaderBoard, LeaderboardScope.Overall);
                        OnlineHighScoreManager.GetLeaderBoardsAsync(GameType.ML_Normal_Time, ShowLeaderBoard, LeaderboardScope.Overall);
                        OnlineHighScoreManager.GetLeaderBoardsAsync(GameType.ML_Hard_Time, ShowLeaderBoard, LeaderboardScope.Overall);
                    }
                }
                else if (Pivot.SelectedItem as PivotItem == PivotOnlineRotated)
                {
                    if (!loadedPivotRotated)
                    {
                        loadedPivotRotated = true;

                        pendingLeaderBoards += 2;
                        OnlineHighScoreManager.GetLeaderBoardsAsync(GameType.ML_Rotated_Easy, ShowLeaderBoard, LeaderboardScope.Overall);
                        OnlineHighScoreManager.GetLeaderBoardsAsync(GameType.ML_Rotated_Normal, ShowLeaderBoard, LeaderboardScope.Overall);

                        // These two tabs show the indicator after sending rather than before. This
                        // order still works because replies are only applied later, through the
                        // dispatcher queue.
                        CALSARIO.Library.ProgressHelper.Show();
                    }
                }
                else if (Pivot.SelectedItem as PivotItem == PivotOnlineAutoRotated)
                {
                    if (!loadedPivotAutoRotated)
                    {
                        loadedPivotAutoRotated = true;

                        pendingLeaderBoards += 2;
                        OnlineHighScoreManager.GetLeaderBoardsAsync(GameType.ML_Auto_Rotate_Easy, ShowLeaderBoard, LeaderboardScope.Overall);
                        OnlineHighScoreManager.GetLeaderBoardsAsync(GameType.ML_Auto_Rotate_Normal, ShowLeaderBoard, LeaderboardScope.Overall);

                        CALSARIO.Library.ProgressHelper.Show();
                    }
                }

              
            }
        }

        /// <summary>
        /// Callback for every leaderboard request. The callback may arrive off the UI thread, so
        /// binding and the counter update are both queued through Dispatcher.BeginInvoke.
        /// </summary>
        private void ShowLeaderBoard(GameType gameType, LeaderboardScores scores)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // A null result leaves that list's current ItemsSource untouched.
                if (scores != null)
                {
                    // Each game type maps to its own list; a type with no case here binds nothing
                    // but still lowers the counter.
                    switch (gameType)
                    {
                        case GameType.ML_Auto_Rotate_Easy:
                            ItemsOnlineAutoRotateEasy.ItemsSource = scores.Scores;
                            break;
                        case GameType.ML_Auto_Rotate_Normal:
                            ItemsOnlineAutoRotateNormal.ItemsSource = scores.Scores;
                            break;
                        case GameType.ML_Rotated_Easy:
                            ItemsOnlineRotateEasy.ItemsSource = scores.Scores;
                            break;
                        case GameType.ML_Easy:
                            ItemsOnlineEasy.ItemsSource = scores.Scores;
                            break;
                        case GameType.ML_Easy_Time:
                            ItemsOnlineTimeEasy.ItemsSource = scores.Scores;
                            break;
                        case GameType.ML_Rotated_Normal:
                            ItemsOnlineRotateNormal.ItemsSource = scores.Scores;
                            break;
                        case GameType.ML_Normal:
                            ItemsOnlineNormal.ItemsSource = scores.Scores;
                            break;
                        case GameType.ML_Normal_Time:
                            ItemsOnlineTimeNormal.ItemsSource = scores.Scores;
                            break;
                        case GameType.ML_Hard:
                            ItemsOnlineHard.ItemsSource = scores.Scores;
                            break;
                        case GameType.ML_Hard_Time:
                            ItemsOnlineTimeHard.ItemsSource = scores.Scores;
                            break;
                    }
                }

                // Hidden when the last answer of all the requested leaderboards is in, a failed one (null) too.
                if (--pendingLeaderBoards == 0)
                {
                    CALSARIO.Library.ProgressHelper.Hide();
                }
            }));
        }
    }
}
