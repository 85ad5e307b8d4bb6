/*
 * Leaderboard time windows, numbered 1 to 3: daily, weekly and all-time.
 */
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardTimeSpan
	{
		Daily = 1,
		Weekly = 2,
		AllTime = 3
	}
}
