/*
 * Chooses whether a leaderboard listing starts at the top scores or is centered on the player.
 */
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardStart
	{
		TopScores = 1,
		PlayerCentered = 2
	}
}
