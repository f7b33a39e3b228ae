// Leaderboard ids of the game's Play Games project, as the Play Games plugin generates them into
// the game's scripts. The ids here are placeholders for the four player-count leaderboards.
public static class GPGSIds
{
    public const string leaderboard_1player_score = "leaderboard_1player_score";
    public const string leaderboard_2player_score = "leaderboard_2player_score";
    public const string leaderboard_3player_score = "leaderboard_3player_score";
    public const string leaderboard_4player_score = "leaderboard_4player_score";
}
