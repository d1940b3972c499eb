/*
 * Shows the end-of-game result. It displays a medal, a place number or a sad face for the local
 * ranking, plus the score, the date and the play time. When online high scores are enabled, it
 * posts the score and then shows the daily, weekly and overall online ranks that come back. The
 * progress indicator shown before posting is hidden in the callback on the UI thread.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Master_Line.Logic;
using Master_Line.HighScore;
using Master_Line.Languages;
using CALSARIO.Library;
using ProgressHelper = CALSARIO.Library.ProgressHelper;
using Mogade;

namespace Master_Line.Game
{
	public partial class GameEndControl : UserControl
	{
		public GameEndControl()
		{
			// Required to initialize variables
			InitializeComponent();
		}

		public void SetHighScore(int ranking, HighScoreItem item, GameType gameType)
		{
			this.OnlineStatistics.Visibility = Visibility.Collapsed;

			// Places 1 to 3 show a medal, 4 and 5 show the number, and any other value, including
			// 0 or a negative one, shows the sad face.
			switch (ranking)
			{
				case 1:
					this.gold.Visibility = Visibility.Visible;
					break;
				case 2:
					this.silver.Visibility = Visibility.Visible;
					break;
				case 3:
					this.bronce.Visibility = Visibility.Visible;
					break;
				case 4:
					{
						this.rankingText.Text = "4";
						this.rankingText.Visibility = Visibility.Visible;
					} break;
				case 5:
					{
						this.rankingText.Text = "5";
						this.rankingText.Visibility = Visibility.Visible;
					} break;
				default:
					{
						this.badSmile.Visibility = Visibility.Visible;
					} break;
			}

			this.score.Text = string.Format(Master_Line.Languages.Language.HighScoreScoreItem, item.Score);
			this.time.Text = string.Format(Master_Line.Languages.Language.HighScorePlayDateAndTimeItem, item.PlayDate.ToShortDateString(), item.PlayTime.TimeSpanToHoursMinutesSeconds());

			// The score check matches SaveScoreAsync, which skips its callback for scores of zero
			// or less; without this check the progress indicator would never be hidden.
			if (SettingsManager.Instance.GetUseOnlineHighscore() && item.Score > 0)
			{
				ProgressHelper.Show();

				OnlineHighScoreManager.SaveScoreAsync(gameType, item, HighscoreMogadeCallback);
			}
			else
			{
				this.OnlineStatistics.Visibility = Visibility.Collapsed;
			}
		}

		private void HighscoreMogadeCallback(GameType gameType, HighScoreItem item, SavedScore savedScore)
		{
			// The updates to the controls go through the Dispatcher, so they run on the UI thread.
			Dispatcher.BeginInvoke(() =>
			{
				if (savedScore != null)
				{
					this.Dayly.Text = savedScore.Ranks.Daily.ToString();
					this.Weekly.Text = savedScore.Ranks.Weekly.ToString();
					this.Overall.Text = savedScore.Ranks.Overall.ToString();

					// A trophy appears for each period whose Highs flag is set in the saved
					// result.
					if (savedScore.Highs.Daily) { this.DaylyPocal.Visibility = Visibility.Visible; }
					if (savedScore.Highs.Weekly) { this.WeeklyPocal.Visibility = Visibility.Visible; }
					if (savedScore.Highs.Overall) { this.OverallPocal.Visibility = Visibility.Visible; }

					this.OnlineStatistics.Visibility = Visibility.Visible;

				}
				else
				{
					// A failed save leaves the online section hidden, but the progress indicator
					// is still hidden below.
					this.OnlineStatistics.Visibility = Visibility.Collapsed;
				}

				ProgressHelper.Hide();
			});
		}
	}
}
