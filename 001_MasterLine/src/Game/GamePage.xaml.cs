/*
 * Hosts a running game. Each navigation to the page binds the board to the shared GState game,
 * subscribes to its score, tick, stop and time-update events, and starts it. Leaving the page, or
 * restarting with a new game type, stops and saves the game and removes the same four handlers,
 * balancing the subscriptions made in StartGame. In countdown mode a stopwatch image is shown, and
 * its fill turns red once the remaining time is no longer above Logic.Game.TimeNotOkay. A back
 * press during a step animation is cancelled, and the page goes back once the animation state
 * changes.
 */
using System;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using CALSARIO.Library;
using System.Windows.Media;
using Master_Line.Logic;
using System.Windows;
using System.ComponentModel;

namespace Master_Line.Game
{
    public partial class GamePage : PhoneApplicationPage
    {
        /// <summary>
        /// The shared static brush instances matter: SetImageToOkayNotOkay compares Fill against
        /// them by reference.
        /// </summary>
        private static Brush BrushWhenTimeIsNotOkay = new SolidColorBrush(Colors.Red);
        private static Brush BrushWhenTimeIsOkay = PhoneResourceBrushes.PhoneForegroundBrush;
        // Constructor
        public GamePage()
        {
            InitializeComponent();
            StopwatchImage.Fill = BrushWhenTimeIsOkay;
        }
        public void StartGame(GameType gameType)
        {
            ResetAllValues();

            // ResetAllValues has already stopped, saved and detached the previous game, so its
            // events no longer reach this page.
            GState.Instance.Game = new Logic.Game(gameType);
            StartGame();
        }
        private void StartGame()
        {
            // IsInInitMode is set for the whole setup and cleared at the end on both branches.
            GState.IsInInitMode = true;
            Logic.ProgressHelper.Show();
            if (GState.Instance.Game != null)
            {
                gameBoard.SetLogicalGameBoard(GState.Instance.Game);
                if (GState.Instance.Game.IsInCountDownMode)
                    StopwatchImage.Visibility = Visibility.Visible;
                else
                    StopwatchImage.Visibility = Visibility.Collapsed;
                GState.Instance.Game.ScoreChanged += ScoreChanged;
                GState.Instance.Game.DoOnTick += OnTick;
                GState.Instance.Game.DoOnStop += OnStop;
                GState.Instance.Game.UpdateTimeEvent += Game_UpdateTimeEvent;
                // Calling the handler directly shows the current score at once instead of waiting
                // for the first change event.
                ScoreChanged(this, System.EventArgs.Empty);
                GState.Instance.Game.StartIfNotStarted();
            }
            else
            {
                // With no game in GState there is nothing to show, so the page leaves: back if
                // history allows, otherwise to the selection page.
                Logic.ProgressHelper.Hide();
                GState.IsInInitMode = false;
                if (NavigationService.CanGoBack)
                    NavigationService.GoBack();
                else
                    NavigationService.Navigate(new Uri("/SelectGameType.xaml", UriKind.Relative));
            }
            Logic.ProgressHelper.Hide();
            GState.IsInInitMode = false;
        }

        /// <summary>
        /// Wird aufgerufen, wenn die Seite zu einem neuen Ziel navigiert hat.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            StartGame();
            base.OnNavigatedTo(e);
        }

        private void ScoreChanged(object sender, System.EventArgs e)
        {
            Score.Text = GState.Instance.Game.Score.ToString();
        }
        private void OnTick(System.TimeSpan timeSpan)
        {
            if (GState.Instance.Game.IsInCountDownMode)
            {
                gameTime.Text = CALSARIO.Library.Extensions.TimeSpanToHoursMinutesSeconds(GState.Instance.Game.CountDownLeftTimeSpan);

                // The image counts as okay only while strictly more than TimeNotOkay remains; an
                // exactly equal time turns it red.
                SetImageToOkayNotOkay(GState.Instance.Game.CountDownLeftTimeSpan > Logic.Game.TimeNotOkay);
            }
            gameTimeNormal.Text = CALSARIO.Library.Extensions.TimeSpanToHoursMinutesSeconds(GState.Instance.Game.CurrentTimeSpan);
        }

        void Game_UpdateTimeEvent(object sender, System.EventArgs e)
        {
            // OnTick ignores its argument and reads both times from the game, so TimeSpan.Zero
            // just forces a redraw.
            OnTick(TimeSpan.Zero);
        }
        private void OnStop(System.TimeSpan timeSpan)
        {
        }

        private void SetImageToOkayNotOkay(bool okay)
        {
            if (okay)
            {
                // Fill is replaced only when it holds the opposite brush, so repeated ticks in the
                // same state assign nothing.
                if (StopwatchImage.Fill == BrushWhenTimeIsNotOkay)
                    StopwatchImage.Fill = BrushWhenTimeIsOkay;
            }
            else
            {
                if (StopwatchImage.Fill == BrushWhenTimeIsOkay)
                    StopwatchImage.Fill = BrushWhenTimeIsNotOkay;
            }
        }
        void ResetAllValues()
        {
            if (GState.Instance.Game != null)
            {
                // The game is stopped and saved before its handlers are removed.
                GState.Instance.Game.StopAndSave();
                GState.Instance.Game.DoOnTick -= OnTick;
                GState.Instance.Game.DoOnStop -= OnStop;
                GState.Instance.Game.UpdateTimeEvent -= Game_UpdateTimeEvent;
                GState.Instance.Game.ScoreChanged -= ScoreChanged;
            }
        }
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            ResetAllValues();
            base.OnNavigatedFrom(e);
        }
        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            if (GState.Instance.Game != null && GState.Instance.Game.IsInStepAnimation)
            {
                // Removing before adding keeps exactly one subscription even if back is pressed
                // several times during one animation.
                GState.Instance.Game.OnIsInStepAnimationChanged -= Game_OnIsInStepAnimationChanged;
                GState.Instance.Game.OnIsInStepAnimationChanged += Game_OnIsInStepAnimationChanged;
                e.Cancel = true;
            }
        }

        void Game_OnIsInStepAnimationChanged(object sender, EventArgs e)
        {
            (sender as Logic.Game).OnIsInStepAnimationChanged -= Game_OnIsInStepAnimationChanged;
            if (NavigationService.CanGoBack)
                NavigationService.GoBack();
        }

    }
}
