// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in a file.
namespace Mogade
{
	/// <summary>How the client makes the identifier returned by GetUniqueIdentifier.</summary>
	public enum UniqueIdStrategy
	{
		/// <summary>A Guid made once per process.</summary>
		Guid,
	}
}
