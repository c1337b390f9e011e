/// <summary>
/// Holds string constants naming leaderboard and achievement identifiers, none of which are read
/// anywhere in this class. Leaderboard names begin with leaderboard_infinite_ followed by a
/// location, and achievement names begin with achievement_ followed by a difficulty, a score step
/// or a title. Each constant is a compile-time const, so callers in other assemblies keep the value
/// they were built with until they are rebuilt. The class is static and has no other members, so it
/// serves purely as a lookup table of identifiers that callers pass on to whatever reports
/// leaderboard scores and achievement progress.
/// </summary>
public static class GPGSIds {
	public const string leaderboard_infinite_graveyard = "LEADERBOARD_INFINITE_GRAVEYARD_ID";
	public const string achievement_very_hard = "ACHIEVEMENT_VERY_HARD_ID";
	public const string leaderboard_infinite_dust_storm = "LEADERBOARD_INFINITE_DUST_STORM_ID";
	public const string leaderboard_infinite_harbor = "LEADERBOARD_INFINITE_HARBOR_ID";
	public const string leaderboard_infinite_grassland = "LEADERBOARD_INFINITE_GRASSLAND_ID";
	public const string achievement_fighter = "ACHIEVEMENT_FIGHTER_ID";
	public const string leaderboard_infinite_junkyard = "LEADERBOARD_INFINITE_JUNKYARD_ID";
	public const string achievement_kawaii = "ACHIEVEMENT_KAWAII_ID";
	public const string achievement_hard = "ACHIEVEMENT_HARD_ID";
	public const string leaderboard_infinite_wilderness_2 = "LEADERBOARD_INFINITE_WILDERNESS_2_ID";
	public const string achievement_insane = "ACHIEVEMENT_INSANE_ID";
	public const string achievement_highscore_300 = "ACHIEVEMENT_HIGHSCORE_300_ID";
	public const string achievement_highscore_200 = "ACHIEVEMENT_HIGHSCORE_200_ID";
	public const string achievement_highscore_100 = "ACHIEVEMENT_HIGHSCORE_100_ID";
	public const string achievement_breaker = "ACHIEVEMENT_BREAKER_ID";
	public const string leaderboard_infinite_on_the_roof = "LEADERBOARD_INFINITE_ON_THE_ROOF_ID";
	public const string leaderboard_infinite_the_escape = "LEADERBOARD_INFINITE_THE_ESCAPE_ID";
	public const string leaderboard_infinite_snowy_hills = "LEADERBOARD_INFINITE_SNOWY_HILLS_ID";
	public const string leaderboard_infinite_wilderness = "LEADERBOARD_INFINITE_WILDERNESS_ID";
	public const string achievement_playah = "ACHIEVEMENT_PLAYAH_ID";
	public const string achievement_jumper = "ACHIEVEMENT_JUMPER_ID";
	public const string leaderboard_infinite_downtown = "LEADERBOARD_INFINITE_DOWNTOWN_ID";
	public const string leaderboard_infinite_abandoned_mine = "LEADERBOARD_INFINITE_ABANDONED_MINE_ID";
}
