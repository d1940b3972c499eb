// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in a file.
using System.Collections.Generic;

namespace Mogade
{
	/// <summary>One page of a leaderboard: one score per player (his best in the scope), best first.</summary>
	public class LeaderboardScores
	{
		public IList<Score> Scores { get; internal set; }
	}
}
