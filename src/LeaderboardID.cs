public static class LeaderboardID {

  // List of leaderboard IDs from the consoles in the same order.
  public static readonly string[] PlatformIDs = new string[] {
  "LEADERBOARD_ID_PLACEHOLDER_01", // The Escape
  "LEADERBOARD_ID_PLACEHOLDER_02", // On The Roof
  "LEADERBOARD_ID_PLACEHOLDER_03", // Junkyard
  "LEADERBOARD_ID_PLACEHOLDER_04", // Wilderness
  "LEADERBOARD_ID_PLACEHOLDER_05", // Downtown
  "LEADERBOARD_ID_PLACEHOLDER_06", // Graveyard
  "LEADERBOARD_ID_PLACEHOLDER_07", // Dust Storm
  "LEADERBOARD_ID_PLACEHOLDER_08", // Wilderness 2
  "LEADERBOARD_ID_PLACEHOLDER_09", // Snowy Hills
  "LEADERBOARD_ID_PLACEHOLDER_10", // Abandoned Mine
  "LEADERBOARD_ID_PLACEHOLDER_11", // Harbor
  "LEADERBOARD_ID_PLACEHOLDER_12", // Grassland
  };

  // Identifiers of objects we can access inside PlatformIDs
  // to make it more human readable.
  // THIS LIST MUST BE KEPT IN SYNC WITH PlatformIDs
  public enum ID {
    /// <summary>
    /// Inserting or reordering a member shifts every later index, sending scores to another level's
    /// table.
    /// </summary>
    InfiniteTheEscape,
    InfiniteOnTheRoof,
    InfiniteJunkyard,
    InfiniteWilderness,
    InfiniteDowntown,
    InfiniteGraveyard,
    InfiniteDustStorm,
    InfiniteWilderness2,
    InfiniteSnowyHills,
    InfiniteAbandonedMine,
    InfiniteHarbor,
    InfiniteGrassland
  }


  public static string GetPlatformID(ID id) {
      // Members carry no explicit numbers, so InfiniteTheEscape is index 0 and InfiniteGrassland
      // 11; an ID cast from an int outside 0-11 throws IndexOutOfRangeException.
      return PlatformIDs[(int)id];
  }

}
