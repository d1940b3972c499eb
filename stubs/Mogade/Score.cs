// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in a file.
using System;

namespace Mogade
{
	/// <summary>One score of one player on a leaderboard. The game creates these to save them
	/// and gets them back, best first, in a <see cref="LeaderboardScores"/>; its pages bind to
	/// UserName and Points, so these are properties.</summary>
	public class Score
	{
		public string UserName { get; set; }

		public int Points { get; set; }

		/// <summary>Free text the game may attach to the score; kept as given.</summary>
		public string Data { get; set; }

		/// <summary>When the score was made. A score saved with the default value is stamped
		/// with the time of saving.</summary>
		public DateTime Dated { get; set; }
	}
}
