// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in a file.
namespace Mogade.WindowsPhone
{
	/// <summary>What <see cref="MogadeConfiguration.Configuration"/> hands to its action.</summary>
	public interface IMogadeConfiguration
	{
		void UsingUniqueIdStrategy(UniqueIdStrategy strategy);
	}
}
