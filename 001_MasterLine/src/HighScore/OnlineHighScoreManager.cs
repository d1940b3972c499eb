/*
 * Wraps one shared Mogade client that posts scores and fetches leaderboards for each game type.
 * The static constructor configures and initializes the client and reads a per-user unique id
 * once. Every public method first maps the game type to its leaderboard id, then calls Mogade
 * asynchronously and reports back through a callback. On failure the callback gets null, or -1 for
 * page counts. The page size always comes from the settings' HighScoreRecordsToDisplay.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Mogade.WindowsPhone;
using Master_Line.Logic;
using Mogade;

namespace Master_Line.HighScore
{
	public class OnlineHighScoreManager
	{

		#region LeaderboardIds

		private const string Easy_ID = "EASY_LEADERBOARD_ID";
		private const string Easy_Time_ID = "EASY_TIME_LEADERBOARD_ID";
		private const string Easy_Rotated_ID = "EASY_ROTATED_LEADERBOARD_ID";
		private const string Easy_Auto_Rotate_ID = "EASY_AUTO_ROTATE_LEADERBOARD_ID";

		private const string Normal_ID = "NORMAL_LEADERBOARD_ID";
		private const string Normal_Time_ID = "NORMAL_TIME_LEADERBOARD_ID";
		private const string Normal_Rotated_ID = "NORMAL_ROTATED_LEADERBOARD_ID";
		private const string Normal_Auto_Rotate_ID = "NORMAL_AUTO_ROTATE_LEADERBOARD_ID";

		private const string Hard_ID = "HARD_LEADERBOARD_ID";
		private const string Hard_Time_ID = "HARD_TIME_LEADERBOARD_ID";
		private const string Hard_Rotated_ID = "HARD_ROTATED_LEADERBOARD_ID";

		#endregion

		// Mogade Schlüssel
		private const string MogadeKey = "MOGADE_GAME_KEY";
		private const string MogaeSecret = @"MOGADE_SECRET";

		private static readonly IMogadeClient Mogade;

		public static readonly string UniquiIdForUser;

		static OnlineHighScoreManager()
		{
			// Configuration runs before Initialize, so the client is created with the Guid
			// unique-id strategy already set.
			MogadeConfiguration.Configuration(c =>
			{
				c.UsingUniqueIdStrategy(UniqueIdStrategy.Guid);
			});

			Mogade = MogadeClient.Initialize(OnlineHighScoreManager.MogadeKey, OnlineHighScoreManager.MogaeSecret);
			UniquiIdForUser = Mogade.GetUniqueIdentifier();
		}

		/// <summary>
		/// Any game type without a case here maps to an empty string.
		/// </summary>
		private static string LeaderboardIdForGameType(GameType gameType)
		{

			switch (gameType)
			{
				case GameType.ML_Easy:
					return Easy_ID;

				case GameType.ML_Easy_Time:
					return Easy_Time_ID;

				case GameType.ML_Rotated_Easy:
					return Easy_Rotated_ID;

				case GameType.ML_Auto_Rotate_Easy:
					return Easy_Auto_Rotate_ID;

				case GameType.ML_Normal:
					return Normal_ID;

				case GameType.ML_Normal_Time:
					return Normal_Time_ID;

				case GameType.ML_Rotated_Normal:
					return Normal_Rotated_ID;

				case GameType.ML_Auto_Rotate_Normal:
					return Normal_Auto_Rotate_ID;

				case GameType.ML_Hard:
					return Hard_ID;

				case GameType.ML_Hard_Time:
					return Hard_Time_ID;

				case GameType.ML_Rotated_Hard:
					return Hard_Rotated_ID;
			}

			return string.Empty;
		}

		public static void SaveScoreAsync(GameType gameType, HighScoreItem item, Action<GameType, HighScoreItem, SavedScore> callbackAction)
		{
			// Scores of zero or less return without calling the callback at all, so a caller that
			// waits on the callback must check the score first.
			if (item.Score <= 0) return;

			Mogade.SaveScore(
				LeaderboardIdForGameType(gameType),
				new Score { Dated = item.PlayDate, Points = item.Score, UserName = SettingsManager.Instance.GetUserName() },
				res =>
				{
					if (res.Success)
						callbackAction(gameType, item, res.Data);
					else
						callbackAction(gameType, item, null);
				});
		}

		public static void GetLeaderBoardsAsync(GameType gameType, Action<GameType, LeaderboardScores> action, LeaderboardScope scope = LeaderboardScope.Overall)
		{
			// Always requests the first page, sized by the settings.
			Mogade.GetLeaderboard(OnlineHighScoreManager.LeaderboardIdForGameType(gameType), scope, 1, SettingsManager.Instance.HighScoreRecordsToDisplay, res =>
			{
				if (res.Success)
					action(gameType, res.Data);
				else
					action(gameType, null);
			});
		}

		/// <summary>
		/// The page count is the record count divided by the page size, rounded up: 45 records at
		/// 20 per page gives 3, 40 records gives 2.
		/// </summary>
		public static void GetPages(GameType gameType, Action<GameType, int> callback, LeaderboardScope scope)
		{
			Mogade.GetLeaderboardCount(OnlineHighScoreManager.LeaderboardIdForGameType(gameType), scope, res =>
			{
				if (res.Success)
				{
					callback(gameType, (res.Data + SettingsManager.Instance.HighScoreRecordsToDisplay - 1) / SettingsManager.Instance.HighScoreRecordsToDisplay);
				}
				else
				{
					callback(gameType, -1);
				}
			});
		}

		/// <summary>
		/// The requested page number is handed back to the callback so it can tell which page a
		/// response belongs to.
		/// </summary>
		public static void GetLeaderBoardAsyncPage(GameType gameType, int page, Action<GameType, LeaderboardScores, int> action, LeaderboardScope scope = LeaderboardScope.Overall)
		{
			Mogade.GetLeaderboard(OnlineHighScoreManager.LeaderboardIdForGameType(gameType), scope, page, SettingsManager.Instance.HighScoreRecordsToDisplay, result =>
			{
				if (result.Success)
					action(gameType, result.Data, page);
				else
					action(gameType, null, page);
			});
		}

	}
}
