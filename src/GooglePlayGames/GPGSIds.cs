/*
 * Gathers string constants for the game's achievement and leaderboard identifiers in one static
 * class, so calls to the Google Play Games service can refer to them by constant name.
 */
namespace GooglePlayGames
{
    public static class GPGSIds
    {
        public const string achievement_achievement_5 = "ACHIEVEMENT_5_ID_PLACEHOLDER";
        public const string achievement_achivement_1 = "ACHIEVEMENT_1_ID_PLACEHOLDER";
        public const string leaderboard_run_master = "LEADERBOARD_RUN_MASTER_ID_PLACEHOLDER";
        public const string leaderboard_top_scorers__run_master = "LEADERBOARD_TOP_SCORERS_ID_PLACEHOLDER";
        public const string achievement_achievement_2 = "ACHIEVEMENT_2_ID_PLACEHOLDER";
        public const string achievement_achievement_3 = "ACHIEVEMENT_3_ID_PLACEHOLDER";
        public const string achievement_achievement_4 = "ACHIEVEMENT_4_ID_PLACEHOLDER";
    }

}
