// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in a file.
namespace Mogade
{
	/// <summary>Which scores a leaderboard covers: those of today, of the last 7 days, or all.</summary>
	public enum LeaderboardScope
	{
		Daily,
		Weekly,
		Overall,
	}
}
