/// <summary>
/// Holds two leaderboard identifiers and five achievement identifiers as const strings. Because
/// they are const, each value is compiled straight into the code that uses it.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_highscore = "LEADERBOARD_HIGHSCORE_ID";
    public const string leaderboard_highest_velocity = "LEADERBOARD_HIGHEST_VELOCITY_ID";
    public const string achievement_no_fear = "ACHIEVEMENT_NO_FEAR_ID";
    public const string achievement_the_beginning_of_a_long_journey = "ACHIEVEMENT_THE_BEGINNING_OF_A_LONG_JOURNEY_ID";
    public const string achievement_mr_speedy = "ACHIEVEMENT_MR_SPEEDY_ID";
    public const string achievement_survivor = "ACHIEVEMENT_SURVIVOR_ID";
    public const string achievement_jump_and_jump = "ACHIEVEMENT_JUMP_AND_JUMP_ID";
}
