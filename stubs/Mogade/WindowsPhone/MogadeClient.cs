// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in a file.
using System;
using System.Threading.Tasks;

namespace Mogade.WindowsPhone
{
	/// <summary>Makes clients. Every client talks to the same in-process service.</summary>
	public static class MogadeClient
	{
		/// <summary>A client using the unique-id strategy configured at this moment. The key and
		/// secret only signed requests to the real service; nothing here checks them.</summary>
		public static IMogadeClient Initialize(string gameKey, string secret)
		{
			return new InProcessClient(MogadeConfiguration.UniqueIdStrategy);
		}

		private sealed class InProcessClient : IMogadeClient
		{
			/// <summary>Made once per process, like an id kept in the phone's storage.</summary>
			private static readonly Lazy<string> ProcessGuid = new Lazy<string>(() => Guid.NewGuid().ToString());

			private readonly UniqueIdStrategy strategy;

			public InProcessClient(UniqueIdStrategy strategy)
			{
				this.strategy = strategy;
			}

			public void SaveScore(string leaderboardId, Score score, Action<Response<SavedScore>> callback)
			{
				Response<SavedScore> response = string.IsNullOrEmpty(leaderboardId) || score == null
					? Failure<SavedScore>()
					: Success(LeaderboardService.Save(leaderboardId, score));
				Answer(callback, response);
			}

			public void GetLeaderboard(string leaderboardId, LeaderboardScope scope, int page, int records, Action<Response<LeaderboardScores>> callback)
			{
				Response<LeaderboardScores> response = string.IsNullOrEmpty(leaderboardId) || page < 1 || records < 1
					? Failure<LeaderboardScores>()
					: Success(LeaderboardService.GetPage(leaderboardId, scope, page, records));
				Answer(callback, response);
			}

			public void GetLeaderboardCount(string leaderboardId, LeaderboardScope scope, Action<Response<int>> callback)
			{
				Response<int> response = string.IsNullOrEmpty(leaderboardId)
					? Failure<int>()
					: Success(LeaderboardService.Count(leaderboardId, scope));
				Answer(callback, response);
			}

			public string GetUniqueIdentifier()
			{
				switch (strategy)
				{
					case UniqueIdStrategy.Guid:
					default:
						return ProcessGuid.Value;
				}
			}

			private static Response<T> Success<T>(T data) => new Response<T> { Success = true, Data = data };

			private static Response<T> Failure<T>() => new Response<T> { Success = false, Data = default(T) };

			/// <summary>The service has already done its work; the answer arrives later on a
			/// thread-pool thread, as the real client's web callbacks did. Until the callback has
			/// run, the phone's dispatcher counts it as outside work, as it does a web request.</summary>
			private static void Answer<T>(Action<Response<T>> callback, Response<T> response)
			{
				if (callback == null)
					return;
				var dispatcher = System.Windows.Deployment.Current.Dispatcher;
				dispatcher.BeginOutsideWork();
				Task.Run(() =>
				{
					try { callback(response); }
					finally { dispatcher.EndOutsideWork(); }
				});
			}
		}
	}
}
