/*
 * Ends a game by adding its result to the high-score table for its game type, showing a prompt
 * whose body displays the rank reached, and saving the scores. When the prompt closes, Ok restarts
 * the same game type if the current page is a GamePage and otherwise opens game-type selection.
 * Cancel goes back in the navigation history, or opens the selection page when there is no
 * history. The game type reaches the static completion handler only through the body control's
 * DataContext.
 */
namespace Master_Line.Game
{
    public static class GameEndController
    {
        public static void EndGame(Logic.GameType gameType, HighScore.HighScoreItem hsitem)
        {
            int ranking;
            // The rank is taken before the list is cut to five entries, so a result that falls off
            // the table still gets a rank such as 6.
            HighScore.HighScoreManager.Instance.AddHighScore(gameType, hsitem, out ranking);

            var gameEndControl = new GameEndControl { DataContext = gameType };
            gameEndControl.SetHighScore(ranking, hsitem, gameType);

            var gameEndMessagePrompt = new Coding4Fun.Phone.Controls.MessagePrompt
            {
                Title = string.Empty,
                Body = gameEndControl,
                IsCancelVisible = true,
            };
            gameEndMessagePrompt.Completed += Dialog_Completed;
            gameEndMessagePrompt.Show();

            // Save is called right after Show, whatever the player later chooses in the prompt.
            HighScore.HighScoreManager.Instance.Save();
        }
        private static void Dialog_Completed(object sender, Coding4Fun.Phone.Controls.PopUpEventArgs<string, Coding4Fun.Phone.Controls.PopUpResult> e)
        {
            var page = Logic.NavigationHelper.CurrentPage();

            CALSARIO.Library.ProgressHelper.Hide();
            // The game type is read back from the DataContext set in EndGame, because this handler
            // gets nothing else from that call.
            var gameType = (Logic.GameType)((sender as Coding4Fun.Phone.Controls.MessagePrompt).Body as GameEndControl).DataContext;
            if (e.PopUpResult == Coding4Fun.Phone.Controls.PopUpResult.Ok)
            {
                if (page is GamePage)
                {
                    Logic.ProgressHelper.Show();
                    (page as GamePage).StartGame(gameType);
                    Logic.ProgressHelper.Hide();
                }
                else
                    NavigateToSelectGameType(page);
            }
            else
            {
                if (page.NavigationService.CanGoBack)
                    page.NavigationService.GoBack();
                else
                    NavigateToSelectGameType(page);
            }
        }
        private static void NavigateToSelectGameType(Microsoft.Phone.Controls.PhoneApplicationPage page)
        {
            page.NavigationService.Navigate(new System.Uri("/SelectGameType.xaml", System.UriKind.RelativeOrAbsolute));
        }
    }
}
