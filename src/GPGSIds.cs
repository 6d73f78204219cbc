/// <summary>
/// Holds string constants used as achievement and leaderboard identifiers: ten promotion
/// achievements, one per rank from sub lieutenant to admiral of the fleet, plus one leaderboard.
/// Because they are const, each value is compiled into its callers, so changing one means
/// rebuilding every assembly that uses it.
/// </summary>
public static class GPGSIds
{
	public const string achievement_promotion_sub_lieutenant = "ACHIEVEMENT_ID_SUB_LIEUTENANT";
	public const string achievement_promotion_vice_admiral = "ACHIEVEMENT_ID_VICE_ADMIRAL";
	public const string achievement_promotion_commodor = "ACHIEVEMENT_ID_COMMODOR";
	public const string achievement_promotion_admiral_of_the_fleet = "ACHIEVEMENT_ID_ADMIRAL_OF_THE_FLEET";
	public const string achievement_promotion_captain = "ACHIEVEMENT_ID_CAPTAIN";
	public const string leaderboard_unstoppable_sea_assault = "LEADERBOARD_ID_UNSTOPPABLE_SEA_ASSAULT";
	public const string achievement_promotion_lieutenant_commander = "ACHIEVEMENT_ID_LIEUTENANT_COMMANDER";
	public const string achievement_promotion_commander = "ACHIEVEMENT_ID_COMMANDER";
	public const string achievement_promotion_admiral = "ACHIEVEMENT_ID_ADMIRAL";
	public const string achievement_promotion_rear_admiral = "ACHIEVEMENT_ID_REAR_ADMIRAL";
	public const string achievement_promotion_lieutenant = "ACHIEVEMENT_ID_LIEUTENANT";
}
