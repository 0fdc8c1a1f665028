/// <summary>
/// Holds string identifiers for Google Play Games services as compile-time constants, so callers
/// can refer to readable names instead of raw ID strings. There are 35 constants: one leaderboard,
/// nine achievements numbered level 1 through 9, and 25 events covering economy sources and sinks,
/// upgrades, tutorial steps, mission results, chests and similar tracking. The entries are not
/// grouped by kind or ordered by number, so look a constant up by name. Because these are const
/// fields, their values are copied into each caller when it is compiled. Changing a value therefore
/// takes effect only after every assembly that uses it is rebuilt.
/// </summary>
public static class GPGSIds {
public const string leaderboard_endless_distance = "LEADERBOARD_ENDLESS_DISTANCE_ID";
public const string event_gold_sink = "EVENT_GOLD_SINK_ID";
public const string achievement_level_7_ninja_master = "ACHIEVEMENT_LEVEL_7_ID";
public const string event_ninjem_source = "EVENT_NINJEM_SOURCE_ID";
public const string achievement_level_2_ninja_associate = "ACHIEVEMENT_LEVEL_2_ID";
public const string event_endless_played = "EVENT_ENDLESS_PLAYED_ID";
public const string achievement_level_8_ninja_elder = "ACHIEVEMENT_LEVEL_8_ID";
public const string event_mission_won = "EVENT_MISSION_WON_ID";
public const string event_upgrade_shuriken = "EVENT_UPGRADE_SHURIKEN_ID";
public const string event_enemies_killed = "EVENT_ENEMIES_KILLED_ID";
public const string event_mission_lost = "EVENT_MISSION_LOST_ID";
public const string event_tutorial_step_1 = "EVENT_TUTORIAL_STEP_1_ID";
public const string event_gold_source = "EVENT_GOLD_SOURCE_ID";
public const string event_upgrade_magnet = "EVENT_UPGRADE_MAGNET_ID";
public const string event_tutorial_step_0_a = "EVENT_TUTORIAL_STEP_0_A_ID";
public const string event_upgrade_slide = "EVENT_UPGRADE_SLIDE_ID";
public const string event_collect_shuriken = "EVENT_COLLECT_SHURIKEN_ID";
public const string achievement_level_9_ninja_sage = "ACHIEVEMENT_LEVEL_9_ID";
public const string event_video_watched = "EVENT_VIDEO_WATCHED_ID";
public const string achievement_level_5_ninja_salaryman = "ACHIEVEMENT_LEVEL_5_ID";
public const string event_upgrade_seeker = "EVENT_UPGRADE_SEEKER_ID";
public const string achievement_level_3_junior_ninja = "ACHIEVEMENT_LEVEL_3_ID";
public const string event_tutorial_step_0 = "EVENT_TUTORIAL_STEP_0_ID";
public const string achievement_level_1_ninja_apprentice = "ACHIEVEMENT_LEVEL_1_ID";
public const string event_tutorial_step_2 = "EVENT_TUTORIAL_STEP_2_ID";
public const string event_tutorial_step_3 = "EVENT_TUTORIAL_STEP_3_ID";
public const string event_failed_verification_iap = "EVENT_FAILED_VERIFICATION_IAP_ID";
public const string event_continue_used = "EVENT_CONTINUE_USED_ID";
public const string achievement_level_6_senior_ninja = "ACHIEVEMENT_LEVEL_6_ID";
public const string achievement_level_4_official_ninja = "ACHIEVEMENT_LEVEL_4_ID";
public const string event_opened_chest = "EVENT_OPENED_CHEST_ID";
public const string event_distance_ran = "EVENT_DISTANCE_RAN_ID";
public const string event_ninjem_sink = "EVENT_NINJEM_SINK_ID";
public const string event_open_chest_ninjems = "EVENT_OPEN_CHEST_NINJEMS_ID";
public const string event_upgrade_health = "EVENT_UPGRADE_HEALTH_ID";
}
