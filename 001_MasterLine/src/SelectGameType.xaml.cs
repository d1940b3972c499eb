/*
 * Serves as the page where a game mode is chosen, either to play it or to see its high scores.
 * Each time the page is shown, it copies the animation setting into GState's four animation flags.
 * Play buttons go through StartGame. If a save file exists for that mode, a prompt asks whether to
 * continue, and the GameType travels with the prompt. Otherwise a new game starts. Both paths
 * clear GState.IsInInitMode, put a Game into GState.Instance and then navigate to GamePage.
 */
using System;
using System.Windows;
using Coding4Fun.Phone.Controls;
using Microsoft.Phone.Controls;
using Master_Line.HighScore;
using Master_Line.Logic;
using System.Windows.Navigation;

namespace Master_Line
{
    public partial class SelectGameType : PhoneApplicationPage
    {
       
        public SelectGameType()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Na zaklade nastaveni nastavi State.Animation
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // The setting stores whether animation is disabled, so it is inverted once and the
            // same value drives all four animation kinds.
            bool animationEnabled = !SettingsManager.Instance.GetAnimationDisabled();
            GState.WayAnimation = animationEnabled;
            GState.FieldTypeChangeAnimation = animationEnabled;
            GState.DisapearAnimation = animationEnabled;
            GState.ApearAnimation = animationEnabled;
            base.OnNavigatedTo(e);
        }

        private void easyButton_Click(object sender, RoutedEventArgs e)
        {
            StartGame(GameType.ML_Easy);
        }

        private void normalButton_Click(object sender, RoutedEventArgs e)
        {           
            StartGame(GameType.ML_Normal);
        }

        private void hardButton_Click(object sender, RoutedEventArgs e)
        {
            StartGame(GameType.ML_Hard);
        }

        private void StartGame(GameType gameType)
        {
            if (SettingsManager.SaveGameFileExists(gameType))
            {
                // The GameType rides in DataContext because the shared Completed handler has no
                // other way to learn which button opened the prompt.
                var prompt = new MessagePrompt { DataContext = gameType, Message = Master_Line.Languages.Language.RepeatGame, IsCancelVisible = true };
                prompt.Completed += prompt_Completed;
                prompt.Show();
                return;
            }
            StartNewGame(gameType);
        }

        /// <summary>
        /// OK continues the saved game, Cancel starts a fresh one, and any other result does
        /// nothing, leaving the player on this page. The cast expects the sender to be the
        /// MessagePrompt built in StartGame.
        /// </summary>
        void prompt_Completed(object sender, PopUpEventArgs<string, PopUpResult> e)
        {
            GameType gameType = (GameType)(sender as MessagePrompt).DataContext;
            if (e.PopUpResult == PopUpResult.Ok)
            {
                ContinueGame(gameType);
            }
            else
                if (e.PopUpResult == PopUpResult.Cancelled)
                StartNewGame(gameType);
        }

        private void StartNewGame(GameType gameType)
        {
            GState.IsInInitMode = false;
            // Replaces any game GState held before. The save file for this type is left on disk
            // here.
            GState.Instance.Game = new Logic.Game(gameType);           
            this.NavigationService.Navigate(new Uri("/Game/GamePage.xaml", UriKind.RelativeOrAbsolute));
        }

        private void ContinueGame(GameType gameType)
        {
            GState.IsInInitMode = false;
            bool loaded = false;
            // Checks again whether the file exists. If it is gone, loaded stays false and a new
            // game starts below.
            if (SettingsManager.SaveGameFileExists(gameType))
            {
                // Passing false makes failures silent: an exception from opening the file or from
                // the Game constructor is swallowed, and loaded stays false.
                SettingsManager.DoInSaveGameBinaryReader(gameType, (br => 
                    {                        
                        GState.Instance.Game = new Master_Line.Logic.Game(br);
                        // Because loaded is set before Navigate runs, an exception from Navigate
                        // alone is swallowed without falling back to a new game.
                        loaded = true;
                        this.NavigationService.Navigate(new Uri("/Game/GamePage.xaml", UriKind.RelativeOrAbsolute));
                    }), false);
            }
            // A save that can't be read starts a new game of the type.
            if (!loaded)
                StartNewGame(gameType);
        }

        /// <summary>
        /// Timed modes follow the same flow as the plain ones, only with their own GameType and
        /// therefore their own save file.
        /// </summary>
        private void easyButtonTime_Click(object sender, RoutedEventArgs e)
        {
            StartGame(GameType.ML_Easy_Time);
        }

        private void normalButtonTime_Click(object sender, RoutedEventArgs e)
        {            
            StartGame(GameType.ML_Normal_Time);
        }

        private void hardButtonTime_Click(object sender, RoutedEventArgs e)
        {
            StartGame(GameType.ML_Hard_Time);
        }

        /// <summary>
        /// Rotated and auto-rotate modes also start through StartGame, so each one gets the
        /// continue prompt when it has a save.
        /// </summary>
        private void easyButtonRotated_Click(object sender, RoutedEventArgs e)
        {
            StartGame(GameType.ML_Rotated_Easy);
        }

        private void normalButtonRotated_Click(object sender, RoutedEventArgs e)
        {
            StartGame(GameType.ML_Rotated_Normal);
        }

        private void hardButtonRotated_Click(object sender, RoutedEventArgs e)
        {
            StartGame(GameType.ML_Rotated_Hard);
        }

        private void easyButtonAutoRotated_Click(object sender, RoutedEventArgs e)
        {
            StartGame(GameType.ML_Auto_Rotate_Easy);
        }

        private void normalButtonAutoRotated_Click(object sender, RoutedEventArgs e)
        {
            StartGame(GameType.ML_Auto_Rotate_Normal);
        }

        /// <summary>
        /// Each numbered handler opens the high-score list for the one mode named in its body. The
        /// handler's number says nothing about the mode.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            NHighScore.NavigateToNHighscore(GameType.ML_Easy,NavigationService);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            NHighScore.NavigateToNHighscore(GameType.ML_Normal, NavigationService);
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            NHighScore.NavigateToNHighscore(GameType.ML_Hard, NavigationService);
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            NHighScore.NavigateToNHighscore(GameType.ML_Easy_Time, NavigationService);
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            NHighScore.NavigateToNHighscore(GameType.ML_Normal_Time, NavigationService);
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            NHighScore.NavigateToNHighscore(GameType.ML_Hard_Time, NavigationService);
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            NHighScore.NavigateToNHighscore(GameType.ML_Rotated_Easy, NavigationService);
        }

        private void Button_Click_7(object sender, RoutedEventArgs e)
        {
            NHighScore.NavigateToNHighscore(GameType.ML_Rotated_Normal, NavigationService);
        }

        private void Button_Click_8(object sender, RoutedEventArgs e)
        {
            NHighScore.NavigateToNHighscore(GameType.ML_Auto_Rotate_Easy, NavigationService);
        }

        private void Button_Click_9(object sender, RoutedEventArgs e)
        {
            NHighScore.NavigateToNHighscore(GameType.ML_Auto_Rotate_Normal, NavigationService);
        }
    }
}
