// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in a file.
using System;

namespace Mogade.WindowsPhone
{
	/// <summary>
	/// The client the game talks to. Every call answers through its callback, on a thread-pool
	/// thread and never before the call has returned, so callers marshal to the UI thread
	/// themselves. A call with a null or empty leaderboard id (or a null score, or a page or
	/// record count below 1) answers Success = false with Data = default.
	/// </summary>
	public interface IMogadeClient
	{
		/// <summary>Saves the score and answers its daily, weekly and overall ranks and highs.</summary>
		void SaveScore(string leaderboardId, Score score, Action<Response<SavedScore>> callback);

		/// <summary>Answers page <paramref name="page"/> (1-based) of <paramref name="records"/>
		/// entries of the scope, one per user (his best), best first.</summary>
		void GetLeaderboard(string leaderboardId, LeaderboardScope scope, int page, int records, Action<Response<LeaderboardScores>> callback);

		/// <summary>Answers the number of entries (users) in the scope.</summary>
		void GetLeaderboardCount(string leaderboardId, LeaderboardScope scope, Action<Response<int>> callback);

		/// <summary>An identifier for this device/user, made by the configured strategy.</summary>
		string GetUniqueIdentifier();
	}
}
