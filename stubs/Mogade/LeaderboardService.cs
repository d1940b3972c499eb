// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in process.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mogade
{
	/// <summary>
	/// The "online" service: one store per process, shared by every client, that keeps every
	/// saved score per leaderboard id. Scopes are judged against the local clock at the time of
	/// each call: Daily = same calendar day as now, Weekly = the last 7 days, Overall = all.
	/// A leaderboard holds one entry per user name per scope, his best (ties go to the earlier
	/// score). All access goes through one lock.
	/// </summary>
	internal static class LeaderboardService
	{
		private static readonly LeaderboardScope[] AllScopes = { LeaderboardScope.Daily, LeaderboardScope.Weekly, LeaderboardScope.Overall };

		private static readonly object Gate = new object();
		private static readonly Dictionary<string, List<StoredScore>> Boards = new Dictionary<string, List<StoredScore>>(StringComparer.Ordinal);
		private static long sequence;

		private sealed class StoredScore
		{
			public StoredScore(Score score, long order)
			{
				Score = score;
				Order = order;
			}

			public Score Score { get; }

			/// <summary>Order of saving, to break ties between equal points and dates.</summary>
			public long Order { get; }

			public string User => UserKey(Score.UserName);
		}

		/// <summary>Stores a copy of the score (stamped with now if its date is default) and
		/// answers its ranks and highs as they stand once it is stored.</summary>
		public static SavedScore Save(string leaderboardId, Score score)
		{
			DateTime now = DateTime.Now;
			Score copy = Copy(score);
			if (copy.Dated == default(DateTime))
				copy.Dated = now;
			string user = UserKey(copy.UserName);

			lock (Gate)
			{
				if (!Boards.TryGetValue(leaderboardId, out List<StoredScore> board))
				{
					board = new List<StoredScore>();
					Boards.Add(leaderboardId, board);
				}

				var ranks = new Ranks();
				var highs = new Highs();
				foreach (LeaderboardScope scope in AllScopes)
				{
					bool hadPrevious = false;
					int previousBest = 0;
					var othersBest = new Dictionary<string, int>(StringComparer.Ordinal);
					foreach (StoredScore stored in board)
					{
						if (!InScope(stored.Score.Dated, scope, now))
							continue;
						int points = stored.Score.Points;
						if (stored.User == user)
						{
							if (!hadPrevious || points > previousBest)
								previousBest = points;
							hadPrevious = true;
						}
						else if (!othersBest.TryGetValue(stored.User, out int best) || points > best)
						{
							othersBest[stored.User] = points;
						}
					}

					int rank = 1 + othersBest.Values.Count(best => best > copy.Points);
					bool high = InScope(copy.Dated, scope, now) && (!hadPrevious || copy.Points > previousBest);
					switch (scope)
					{
						case LeaderboardScope.Daily:
							ranks.Daily = rank;
							highs.Daily = high;
							break;
						case LeaderboardScope.Weekly:
							ranks.Weekly = rank;
							highs.Weekly = high;
							break;
						default:
							ranks.Overall = rank;
							highs.Overall = high;
							break;
					}
				}

				board.Add(new StoredScore(copy, ++sequence));
				return new SavedScore { Ranks = ranks, Highs = highs };
			}
		}

		/// <summary>Entries <c>(page - 1) * records</c> onward, at most <paramref name="records"/>
		/// of them, best first; empty past the end. Page and records must be at least 1.</summary>
		public static LeaderboardScores GetPage(string leaderboardId, LeaderboardScope scope, int page, int records)
		{
			long skip = (long)(page - 1) * records;
			lock (Gate)
			{
				List<Score> scores = Entries(leaderboardId, scope, DateTime.Now)
					.Skip(skip > int.MaxValue ? int.MaxValue : (int)skip)
					.Take(records)
					.Select(stored => Copy(stored.Score))
					.ToList();
				return new LeaderboardScores { Scores = scores };
			}
		}

		/// <summary>Number of entries (users) in the scope.</summary>
		public static int Count(string leaderboardId, LeaderboardScope scope)
		{
			lock (Gate)
			{
				return Entries(leaderboardId, scope, DateTime.Now).Count();
			}
		}

		/// <summary>Each user's best score in the scope, best first. Call under the lock.</summary>
		private static IEnumerable<StoredScore> Entries(string leaderboardId, LeaderboardScope scope, DateTime now)
		{
			if (!Boards.TryGetValue(leaderboardId, out List<StoredScore> board))
				return Enumerable.Empty<StoredScore>();

			return board
				.Where(stored => InScope(stored.Score.Dated, scope, now))
				.GroupBy(stored => stored.User, StringComparer.Ordinal)
				.Select(group => group.OrderByDescending(s => s.Score.Points).ThenBy(s => s.Score.Dated).ThenBy(s => s.Order).First())
				.OrderByDescending(s => s.Score.Points)
				.ThenBy(s => s.Score.Dated)
				.ThenBy(s => s.Order)
				.ToList();
		}

		private static bool InScope(DateTime dated, LeaderboardScope scope, DateTime now)
		{
			DateTime local = dated.Kind == DateTimeKind.Utc ? dated.ToLocalTime() : dated;
			switch (scope)
			{
				case LeaderboardScope.Daily:
					return local.Date == now.Date;
				case LeaderboardScope.Weekly:
					return local > now.AddDays(-7);
				default:
					return true;
			}
		}

		private static string UserKey(string userName) => userName ?? string.Empty;

		private static Score Copy(Score score) => new Score
		{
			UserName = score.UserName,
			Points = score.Points,
			Data = score.Data,
			Dated = score.Dated,
		};
	}
}
