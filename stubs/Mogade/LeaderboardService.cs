// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Mogade
{
	/// <summary>
	/// The "online" service: one store, shared by every client and kept across starts, that keeps
	/// every saved score per leaderboard id. The store is one plain file, a JSON line per saved
	/// score in order of saving: the path in MOGADE_SCORES_FILE, else Mogade/scores.jsonl under
	/// the machine's local application data; a missing file is an empty store. Scopes are judged
	/// against the local clock at the time of each call: Daily = same calendar day as now, Weekly = the last 7 days, Overall = all.
	/// A leaderboard holds one entry per user name per scope, his best (ties go to the earlier
	/// score). All access goes through one lock.
	/// </summary>
	internal static class LeaderboardService
	{
		private static readonly LeaderboardScope[] AllScopes = { LeaderboardScope.Daily, LeaderboardScope.Weekly, LeaderboardScope.Overall };

		private static readonly object Gate = new object();

		private static string StorePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("MOGADE_SCORES_FILE");
				return string.IsNullOrEmpty(path)
					? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Mogade", "scores.jsonl")
					: path;
			}
		}

		private sealed class StoredScore
		{
			public string Board { get; set; }

			public Score Score { get; set; }

			/// <summary>Order of saving (the line in the file), to break ties between equal points and dates.</summary>
			[JsonIgnore]
			public long Order { get; set; }

			[JsonIgnore]
			public string User => UserKey(Score.UserName);
		}

		/// <summary>The scores saved to one leaderboard, read from the store. Call under the lock.</summary>
		private static List<StoredScore> Board(string leaderboardId)
		{
			string path = StorePath;
			if (!File.Exists(path))
				return new List<StoredScore>();
			return File.ReadLines(path)
				.Where(line => line.Length > 0)
				.Select((line, order) => { StoredScore stored = JsonSerializer.Deserialize<StoredScore>(line); stored.Order = order; return stored; })
				.Where(stored => stored.Board == leaderboardId)
				.ToList();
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
				List<StoredScore> board = Board(leaderboardId);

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

				string path = Path.GetFullPath(StorePath);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.AppendAllText(path, JsonSerializer.Serialize(new StoredScore { Board = leaderboardId, Score = copy }) + "\n");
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
			return Board(leaderboardId)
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
