/// <summary>
/// Holds compile-time string identifiers for leaderboards, achievements and a package name in one
/// static class, so callers use a named constant instead of repeating the literal. Declarations are
/// in no numeric order, but each level from 1 through 15 has exactly one leaderboard constant,
/// beside one all-times leaderboard and five achievements.
/// </summary>
public static class truck3dcityConstants {
    public const string leaderboard_level_1 = "LEADERBOARD_LEVEL_1_ID";
    public const string achievement_city_truck_driver_master = "ACHIEVEMENT_CITY_TRUCK_DRIVER_MASTER_ID";
    /// <summary>
    /// As a const, this value is copied into any other assembly that reads it, so changing it also
    /// means rebuilding those callers.
    /// </summary>
    public const string package_name = "com.example.truckdriver3dcity";
    public const string leaderboard_level_4 = "LEADERBOARD_LEVEL_4_ID";
    public const string leaderboard_level_5 = "LEADERBOARD_LEVEL_5_ID";
    public const string leaderboard_level_6 = "LEADERBOARD_LEVEL_6_ID";
    public const string leaderboard_level_7 = "LEADERBOARD_LEVEL_7_ID";
    public const string achievement_city_truck_driver_rookie = "ACHIEVEMENT_CITY_TRUCK_DRIVER_ROOKIE_ID";
    public const string leaderboard_level_9 = "LEADERBOARD_LEVEL_9_ID";
    public const string leaderboard_level_2 = "LEADERBOARD_LEVEL_2_ID";
    public const string leaderboard_level_3 = "LEADERBOARD_LEVEL_3_ID";
    public const string leaderboard_level_14 = "LEADERBOARD_LEVEL_14_ID";
    /// <summary>
    /// Nothing here maps a level number to its identifier, so a new level needs its own constant
    /// added by hand.
    /// </summary>
    public const string leaderboard_all_times = "LEADERBOARD_ALL_TIMES_ID";
    public const string leaderboard_level_8 = "LEADERBOARD_LEVEL_8_ID";
    public const string leaderboard_level_15 = "LEADERBOARD_LEVEL_15_ID";
    public const string leaderboard_level_11 = "LEADERBOARD_LEVEL_11_ID";
    public const string leaderboard_level_10 = "LEADERBOARD_LEVEL_10_ID";
    public const string achievement_city_truck_driver_greenhorn = "ACHIEVEMENT_CITY_TRUCK_DRIVER_GREENHORN_ID";
    public const string leaderboard_level_12 = "LEADERBOARD_LEVEL_12_ID";
    public const string leaderboard_level_13 = "LEADERBOARD_LEVEL_13_ID";
    public const string achievement_city_truck_driver_pro = "ACHIEVEMENT_CITY_TRUCK_DRIVER_PRO_ID";
    public const string achievement_city_truck_driver_expert = "ACHIEVEMENT_CITY_TRUCK_DRIVER_EXPERT_ID";
}
