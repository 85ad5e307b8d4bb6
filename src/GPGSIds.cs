/*
 * Holds the leaderboard id string that Score passes when it submits a new high score.
 */
using GooglePlayGames;
using GooglePlayGames.Native;

public static class GPGSIds
{

	public const string leaderboard_leaderboard = "LEADERBOARD_ID_PLACEHOLDER";
}
