// Stand-in for the Mogade online leaderboard service / client, written from its callers, keeping scores in a file.
namespace Mogade
{
	/// <summary>The answer handed to a client callback. When Success is false, Data is default.</summary>
	public class Response<T>
	{
		public bool Success { get; internal set; }

		public T Data { get; internal set; }
	}
}
