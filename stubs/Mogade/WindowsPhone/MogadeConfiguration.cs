// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in a file.
using System;

namespace Mogade.WindowsPhone
{
	/// <summary>Process-wide client settings; clients initialized afterwards use them.</summary>
	public static class MogadeConfiguration
	{
		private static readonly Settings Current = new Settings();

		public static void Configuration(Action<IMogadeConfiguration> action)
		{
			if (action == null)
				throw new ArgumentNullException(nameof(action));
			action(Current);
		}

		internal static UniqueIdStrategy UniqueIdStrategy => Current.Strategy;

		private sealed class Settings : IMogadeConfiguration
		{
			private volatile int strategy = (int)UniqueIdStrategy.Guid;

			public UniqueIdStrategy Strategy => (UniqueIdStrategy)strategy;

			public void UsingUniqueIdStrategy(UniqueIdStrategy strategy) => this.strategy = (int)strategy;
		}
	}
}
