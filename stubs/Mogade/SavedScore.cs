// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in a file.
namespace Mogade
{
	/// <summary>What saving a score answers: its rank in each scope and whether it is the
	/// player's new high in each scope.</summary>
	public class SavedScore
	{
		public Ranks Ranks { get; internal set; }

		public Highs Highs { get; internal set; }
	}

	/// <summary>1-based rank of a saved score among the players of a leaderboard, per scope.</summary>
	public class Ranks
	{
		public int Daily { get; internal set; }

		public int Weekly { get; internal set; }

		public int Overall { get; internal set; }
	}

	/// <summary>Whether a saved score beat the same player's earlier best, per scope.</summary>
	public class Highs
	{
		public bool Daily { get; internal set; }

		public bool Weekly { get; internal set; }

		public bool Overall { get; internal set; }
	}
}
