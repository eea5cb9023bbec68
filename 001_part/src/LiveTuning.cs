/*
 * Holds every gameplay, economy, crafting and achievement tuning value as static properties, fills
 * them with built-in defaults, restores them from a cached file, and refreshes them from a server
 * download. Values start as language defaults (zero or null) until SetDefaultValues,
 * LoadCachedData or a successful download assigns them. LoadCachedData reads the cache file, and
 * on any exception it falls back to SetDefaultValues. DownloadAndUpdateFromServer is a coroutine
 * that fetches the same formatter-wrapped JSON layout the cache uses. On success it rewrites the
 * cache through SaveToCache and raises LiveTuneUpdated, so listeners can re-read the properties.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using Helpers;
using Robomodo.Util;

/// <summary>
/// Every member except the event is static with a private setter, so an instance carries no state
/// of its own; the new LiveTuning() objects below exist only to hand a typed target to the
/// Serializable helpers.
/// </summary>
[JSONSerializable]
public class LiveTuning {
	
	/// <summary>
	/// Address fetched by DownloadAndUpdateFromServer; the response body must hold the same
	/// formatter-wrapped JSON string that LoadCachedData expects from the cache file.
	/// </summary>
	private const string URL = "http://tuning.example/jumpgames/hgames/catchingfire-sandbox/LT";
	/// <summary>
	/// File name under Application.persistentDataPath shared by LoadCachedData and SaveToCache, so
	/// whatever a successful download saves is what the next cached load reads.
	/// </summary>
	private const string LT_CACHE_NAME = "LT";

	#region Bank System
	/// <summary>
	/// Read here only by the success logs, which print whatever value the static holds once
	/// deserialization has returned.
	/// </summary>
	public static string LT_VERSION { get; private set; }

    public static int LT_MAX_RETRY_COUNT { get; private set; }

    public static int LT_NOTIFICATIONS_LIMIT { get; private set; }

    public static float LT_NOTIFICATION_POLL_DELAY { get; private set; }

    public static int LT_MAX_LEADERBOARD_COUNT { get; private set; }

    public static int LT_MAX_FB_FRIEND_COUNT { get; private set; }

    /// <summary>
    /// A double rather than an int; the default is 60 * 60 = 3600.
    /// </summary>
    public static double LT_GIFT_REQUEST_DELAY { get; private set; }

    /// <summary>
    /// Determines number of launches before showing prompt for first time.
    /// </summary>
    public static int LT_ASK_REVIEW_LAUNCH_COUNT { get; private set; }

    /// <summary>
    /// Determines amount of hours between secondary prompts.
    /// </summary>
    public static int LT_ASK_REVIEW_HOURS_BETWEEN_PROMPTS { get; private set; }

    /// <summary>
    /// Determines amount of hours to segregate first prompt after install.
    /// </summary>
    public static int LT_ASK_REVIEW_HOURS_BEFORE_FIRST { get; private set; }

    /// <summary>
    /// FB Login Reward Amount
    /// </summary>
    public static int LT_COINS_EARNED_FBLOGIN { get; private set; }

    /// <summary>
    /// Minimum Coins Value
    /// </summary>
    public static int LT_COINS_EARNED_MIN_VALUE { get; private set; }

    /// <summary>
    /// Coins Earned Distance Percentage
    /// </summary>
    public static float LT_COINS_EARNED_DISTANCE_PERCENT { get; private set; }

    /// <summary>
    /// Coins Earned Score Percentage
    /// </summary>
    public static float LT_COINS_EARNED_SCORE_PERCENT { get; private set; }

    /// <summary>
    /// Coins Earned Win Bonus Amount
    /// </summary>
    public static int LT_COINS_EARNED_WIN { get; private set; }

    /// <summary>
    /// Coins Earned Loss Bonus Amount
    /// </summary>
    public static int LT_COINS_EARNED_LOSS { get; private set; }

    /// <summary>
    /// Gift Material Amount
    /// </summary>
    public static int LT_GIFT_MATERIAL_AMOUNT { get; private set; }
	#endregion

	#region Spin Cost
	/// <summary>
	/// The _MP properties below keep a separate price list alongside each of these spin and
	/// continue costs, so tuning one list never changes the other.
	/// </summary>
	public static int LT_COST_SPIN_RESPIN { get; private set; }

	/// <summary>
	/// The default holds five entries and starts at 0, so the first entry costs nothing; a payload
	/// that changes the length changes which indices exist.
	/// </summary>
	public static int[] LT_COST_SPIN_UPGRADE { get; private set; }

	/// <summary>
	/// The default holds three escalating entries, 100, 250 and 500.
	/// </summary>
	public static int[] LT_COST_CONTINUE_RUN { get; private set; }

	public static int LT_COST_SPIN_RESPIN_MP { get; private set; }

	public static int[] LT_COST_SPIN_UPGRADE_MP { get; private set; }

	public static int[] LT_COST_CONTINUE_RUN_MP { get; private set; }

	public static int LT_COST_CRAFT_RUE_ARROW_GET_NOW { get; private set; }

	public static int LT_COST_CRAFT_RUE_ARROW_INSTANT_BUY { get; private set; }

    public static int LT_COST_CRAFT_PRIMROSE_ARROW_GET_NOW { get; private set; }

    public static int LT_COST_CRAFT_PRIMROSE_ARROW_INSTANT_BUY { get; private set; }

    public static int LT_COST_CRAFT_KATNISS_ARROW_GET_NOW { get; private set; }

    public static int LT_COST_CRAFT_KATNISS_ARROW_INSTANT_BUY { get; private set; }

    /// <summary>
    /// The four attribute cost arrays each default to five entries, one per tier, matching the five
    /// tiers of every attribute family in Attribute Crafting.
    /// </summary>
    public static int[] LT_COST_CRAFT_ATTRIBUTE_POWERUP_LEVEL_GET_NOW { get; private set; }
	
	public static int[] LT_COST_CRAFT_ATTRIBUTE_POWERUP_LEVEL_INSTANT_BUY { get; private set; }
	
	public static int[] LT_COST_CRAFT_ATTRIBUTE_PASSIVE_LEVEL_GET_NOW { get; private set; }
	
	public static int[] LT_COST_CRAFT_ATTRIBUTE_PASSIVE_LEVEL_INSTANT_BUY { get; private set; }
	#endregion

	#region Spin Weights
	/// <summary>
	/// Silver and gold each pair a distance start and end with a weight start and end; the gold
	/// range by default begins at 5000, exactly where the silver range ends.
	/// </summary>
	public static float LT_SPAWN_SILVER_DISTANCE_START { get; private set; }

	public static float LT_SPAWN_SILVER_DISTANCE_END { get; private set; }

	public static float LT_SPAWN_SILVER_WEIGHT_START { get; private set; }

	public static float LT_SPAWN_SILVER_WEIGHT_END { get; private set; }

	public static float LT_SPAWN_GOLD_DISTANCE_START { get; private set; }

	public static float LT_SPAWN_GOLD_DISTANCE_END { get; private set; }

	public static float LT_SPAWN_GOLD_WEIGHT_START { get; private set; }

	public static float LT_SPAWN_GOLD_WEIGHT_END { get; private set; }

	public static int LT_SPAWN_MATERIAL { get; private set; }

	/// <summary>
	/// The three rarity fractions default to 0.5 + 0.35 + 0.15 = 1.0.
	/// </summary>
	public static float LT_SPAWN_COMMON_PERCENT { get; private set; }

	public static float LT_SPAWN_UNCOMMON_PERCENT { get; private set; }
	
	public static float LT_SPAWN_RARE_PERCENT { get; private set; }
	
	public static int LT_SPAWN_SPARK_ATTRIBUTE_ADJUST { get; private set; }

	public static int LT_GAMES_UNTIL_FREE_ARROWS { get; private set; }

	public static int LT_FREE_ARROWS_AMOUNT { get; private set; }
	#endregion

	#region Ammo Crafting
	/// <summary>
	/// A float, while the per-recipe craft delays below are doubles.
	/// </summary>
	public static float LT_CRAFT_UPDATE_DELAY { get; private set; }

	public static float LT_FTUE_CRAFT_TIME { get; private set; }

	/// <summary>
	/// Each arrow recipe has a yield, two element counts and a delay; the defaults scale Rue,
	/// Primrose and Katniss element counts as 12/6, 24/12 and 36/18.
	/// </summary>
	public static int LT_KATNISS_ARROW_CRAFT_YIELD { get; private set; }
	
	public static int LT_KATNISS_ARROW_CRAFT_ELEMENT_1 { get; private set; }
	
	public static int LT_KATNISS_ARROW_CRAFT_ELEMENT_2 { get; private set; }

	public static double LT_KATNISS_ARROW_CRAFT_DELAY { get; private set; }

	public static int LT_PRIMROSE_ARROW_CRAFT_YIELD { get; private set; }
	
	public static int LT_PRIMROSE_ARROW_CRAFT_ELEMENT_1 { get; private set; }
	
	public static int LT_PRIMROSE_ARROW_CRAFT_ELEMENT_2 { get; private set; }

	public static double LT_PRIMROSE_ARROW_CRAFT_DELAY { get; private set; }

	public static int LT_RUE_ARROW_CRAFT_YIELD { get; private set; }

	public static int LT_RUE_ARROW_CRAFT_ELEMENT_1 { get; private set; }

	public static int LT_RUE_ARROW_CRAFT_ELEMENT_2 { get; private set; }

	public static double LT_RUE_ARROW_CRAFT_DELAY { get; private set; }
	#endregion

	#region Attribute Crafting
	/// <summary>
	/// Six families (multiplier, magnet, speed, shield, spark, arrow) each have five tiers, and
	/// each tier has three element counts and a double delay; every property is assigned
	/// individually in SetDefaultValues.
	/// </summary>
	public static int LT_MULTIPLIER1_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_MULTIPLIER1_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_MULTIPLIER1_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_MULTIPLIER1_ATTRB_CRAFT_DELAY { get; private set; }

	public static int LT_MULTIPLIER2_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_MULTIPLIER2_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_MULTIPLIER2_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_MULTIPLIER2_ATTRB_CRAFT_DELAY { get; private set; }

	public static int LT_MULTIPLIER3_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_MULTIPLIER3_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_MULTIPLIER3_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_MULTIPLIER3_ATTRB_CRAFT_DELAY { get; private set; }

	public static int LT_MULTIPLIER4_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_MULTIPLIER4_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_MULTIPLIER4_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_MULTIPLIER4_ATTRB_CRAFT_DELAY { get; private set; }

	public static int LT_MULTIPLIER5_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_MULTIPLIER5_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_MULTIPLIER5_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_MULTIPLIER5_ATTRB_CRAFT_DELAY { get; private set; }

	public static int LT_MAGNET1_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_MAGNET1_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_MAGNET1_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_MAGNET1_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_MAGNET2_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_MAGNET2_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_MAGNET2_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_MAGNET2_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_MAGNET3_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_MAGNET3_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_MAGNET3_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_MAGNET3_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_MAGNET4_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_MAGNET4_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_MAGNET4_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_MAGNET4_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_MAGNET5_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_MAGNET5_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_MAGNET5_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_MAGNET5_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SPEED1_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SPEED1_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SPEED1_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SPEED1_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SPEED2_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SPEED2_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SPEED2_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SPEED2_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SPEED3_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SPEED3_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SPEED3_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SPEED3_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SPEED4_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SPEED4_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SPEED4_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SPEED4_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SPEED5_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SPEED5_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SPEED5_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SPEED5_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SHIELD1_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SHIELD1_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SHIELD1_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SHIELD1_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SHIELD2_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SHIELD2_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SHIELD2_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SHIELD2_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SHIELD3_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SHIELD3_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SHIELD3_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SHIELD3_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SHIELD4_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SHIELD4_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SHIELD4_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SHIELD4_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SHIELD5_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SHIELD5_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SHIELD5_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SHIELD5_ATTRB_CRAFT_DELAY { get; private set; }

	public static int LT_SPARK1_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SPARK1_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SPARK1_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SPARK1_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SPARK2_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SPARK2_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SPARK2_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SPARK2_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SPARK3_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SPARK3_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SPARK3_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SPARK3_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SPARK4_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SPARK4_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SPARK4_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SPARK4_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_SPARK5_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_SPARK5_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_SPARK5_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_SPARK5_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_ARROW1_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_ARROW1_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_ARROW1_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_ARROW1_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_ARROW2_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_ARROW2_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_ARROW2_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_ARROW2_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_ARROW3_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_ARROW3_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_ARROW3_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_ARROW3_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_ARROW4_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_ARROW4_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_ARROW4_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_ARROW4_ATTRB_CRAFT_DELAY { get; private set; }
	
	public static int LT_ARROW5_ATTRB_CRAFT_ELEMENT_1 { get; private set; }
	public static int LT_ARROW5_ATTRB_CRAFT_ELEMENT_2 { get; private set; }
	public static int LT_ARROW5_ATTRB_CRAFT_ELEMENT_3 { get; private set; }
	public static double LT_ARROW5_ATTRB_CRAFT_DELAY { get; private set; }
	
	/// <summary>
	/// Defaults to 5, next to an arrow craft yield of 10 per recipe.
	/// </summary>
	public static int LT_ARROW_CRAFT_YIELD_INCREASE { get; private set; }
	#endregion

	#region Speed
	/// <summary>
	/// Three speed points tied to distances: 15 at the start, 25 at distance 1500 and 40 at
	/// distance 5000 in the defaults.
	/// </summary>
	public static float LT_SPEED_START { get; private set; }

	public static float LT_SPEED_MID_DIST { get; private set; }
	
	public static float LT_SPEED_MID { get; private set; }

	public static float LT_SPEED_MAX_DIST { get; private set; }

	public static float LT_SPEED_MAX { get; private set; }

	/// <summary>
	/// The two factors default below 1 (0.9 and 0.85).
	/// </summary>
	public static float LT_SPEED_SHOOTING_FACTOR { get; private set; }
	
	public static float LT_SPEED_BRANCHING_FACTOR { get; private set; }
	#endregion

	#region Auto-Run
	/// <summary>
	/// Continue-run timers are floats; LT_AUTOMATIC_RESTART_DISTANCE is the only int in this
	/// region.
	/// </summary>
	public static float LT_CONTINUE_RUN_DECISION_TIMER { get; private set; }
	
	public static float LT_CONTINUE_RUN_RESTART_DELAY { get; private set; }
	
	public static float LT_CONTINUE_RUN_SHIELD_TIMER { get; private set; }
	
	public static float LT_CONTINUE_RUN_SPEED_KEEP_PERCENT { get; private set; }
	
	public static int LT_AUTOMATIC_RESTART_DISTANCE { get; private set; }
	#endregion
	
	#region Chaser
	/// <summary>
	/// Defaults to 0.9375, a fraction rather than a distance in the same scale as the chaser
	/// values.
	/// </summary>
	public static float LT_EXIT_SHOOTING_DISTANCE { get; private set; }

	public static float LT_CHASER_START_DISTANCE { get; private set; }

	public static float LT_CHASER_DISTANCE { get; private set; }
	
	public static float LT_CHASER_INCREMENT { get; private set; }

    public static float LT_CHASER_DECREMENT { get; private set; }
	
	public static float LT_CHASER_INCREMENT_DEATH { get; private set; }

	public static float LT_CHASER_TIME { get; private set; }
	#endregion

	#region Bonuses
	/// <summary>
	/// The multiplier and speed bonuses carry a value, a time and a time increase; magnet and
	/// shield carry only a time and a time increase.
	/// </summary>
	public static float LT_BONUS_MULTIPLIER_VALUE { get; private set; }

	public static float LT_BONUS_MULTIPLIER_TIME { get; private set; }

	public static float LT_BONUS_MULTIPLIER_TIME_INCREASE { get; private set; }
	
	public static float LT_BONUS_MAGNET_TIME { get; private set; }
	
	public static float LT_BONUS_MAGNET_TIME_INCREASE { get; private set; }
	
	public static float LT_BONUS_SHIELD_TIME { get; private set; }
	
	public static float LT_BONUS_SHIELD_TIME_INCREASE { get; private set; }
	
	public static float LT_BONUS_SPEED_VALUE { get; private set; }
	
	public static float LT_BONUS_SPEED_TIME { get; private set; }
	
	public static float LT_BONUS_SPEED_TIME_INCREASE { get; private set; }
	#endregion

	#region Obstacles
	/// <summary>
	/// The four thresholds default in ascending order 1000, 3000, 8000, 999999, the last being
	/// large enough to act as an upper bound.
	/// </summary>
	public static float LT_OBSTACLE_EASY_DISTANCE { get; private set; }

	public static float LT_OBSTACLE_MEDIUM_DISTANCE { get; private set; }

	public static float LT_OBSTACLE_HARD_DISTANCE { get; private set; }

	public static float LT_OBSTACLE_INSANE_DISTANCE { get; private set; }
	#endregion

	#region Scoring
	public static float LT_SCORE_JUMP { get; private set; }

	public static float LT_SCORE_SLIDE { get; private set; }

	public static float LT_SCORE_BREAK { get; private set; }
	
	public static float LT_SCORE_HIT_TARGET { get; private set; }
	
	/// <summary>
	/// Defaults to 0.1, produced by float division in SetDefaultValues.
	/// </summary>
	public static float LT_SCORE_HIT_STREAK_MULTIPLIER { get; private set; }
	
	public static float LT_SCORE_HIT_BONUS_DECENT { get; private set; }
	
	public static float LT_SCORE_HIT_BONUS_GOOD { get; private set; }
	
	public static float LT_SCORE_HIT_BONUS_GREAT { get; private set; }
	
	public static float LT_SCORE_HIT_BONUS_PERFECT { get; private set; }

	/// <summary>
	/// Spark score values are ints while the action and hit scores above are floats.
	/// </summary>
	public static int LT_SCORE_SPARK_BRONZE { get; private set; }
	
	public static int LT_SCORE_SPARK_SILVER { get; private set; }
	
	public static int LT_SCORE_SPARK_GOLD { get; private set; }
	#endregion
	
	#region Arrow Stats
	/// <summary>
	/// Defaults run 9, 6 and 3 for Katniss, Primrose and Rue.
	/// </summary>
	public static float LT_ARROW_KATNISS_MULTI { get; private set; }

	public static float LT_ARROW_PRIMROSE_MULTI { get; private set; }

	public static float LT_ARROW_RUE_MULTI { get; private set; }
	#endregion

	#region Achievements
	/// <summary>
	/// The three ranked arrays default to six entries each, while only five rank weights exist,
	/// defaulting to 30, 25, 20, 10 and 5 (sum 90).
	/// </summary>
	public static float[] LT_RANKED_MULTIPLIER { get; private set; }

	public static int[] LT_RANKED_ACTION_ADDER { get; private set; }

	public static int[] LT_RANKED_HIT_TARGET_ADDER { get; private set; }

	public static int LT_RANK_1_WEIGHT { get; private set; }

	public static int LT_RANK_2_WEIGHT { get; private set; }

	public static int LT_RANK_3_WEIGHT { get; private set; }

	public static int LT_RANK_4_WEIGHT { get; private set; }

	public static int LT_RANK_5_WEIGHT { get; private set; }


	/// <summary>
	/// Achievement threshold arrays default to three ascending tiers, except the two match arrays,
	/// which have five.
	/// </summary>
	public static int[] LT_ACH_SINGLE_SCORE { get; private set; }
	
	public static int[] LT_ACH_SINGLE_DISTANCE { get; private set; }
	
	public static int[] LT_ACH_SINGLE_SPARK { get; private set; }
	
	public static int[] LT_ACH_TOTAL_SCORE { get; private set; }
	
	public static int[] LT_ACH_TOTAL_DISTANCE { get; private set; }
	
	public static int[] LT_ACH_TOTAL_SPARK { get; private set; }

	public static int[] LT_ACH_TOTAL_TARGET { get; private set; }
	
	public static int[] LT_ACH_TOTAL_MATERIALS { get; private set; }
	
	public static int[] LT_ACH_TOTAL_CRAFT_ARROWS { get; private set; }

	public static int[] LT_ACH_TOTAL_CRAFT_ATTRIBUTE { get; private set; }

	public static int[] LT_ACH_TOTAL_MATCH { get; private set; }
	
	public static int[] LT_ACH_TOTAL_MATCH_WIN { get; private set; }

	#endregion

	/// <summary>
	/// Logs each public property of the class with its value through reflection, for inspecting
	/// what is currently loaded.
	/// </summary>
	public static void DebugPrint()
	{
		Debug.Log("Printing LiveTuning Contents...");
		// GetProperties returns public instance and static properties; every property here is
		// public static, so all tuning values are listed.
		System.Reflection.PropertyInfo[] pList = typeof(LiveTuning).GetProperties();
		foreach(var p in pList)
		{
			try
			{
				// For a static property the target argument is ignored; arrays print as their type
				// name, such as System.Int32[], not their contents.
				Debug.Log("Property: " + p.Name + ", Value: " + p.GetValue(typeof(LiveTuning), null).ToString() );
			}
			catch(Exception e)
			{
				// A property still holding null (a string or array before any defaults) makes
				// ToString throw NullReferenceException, which lands here so the loop keeps going.
				Debug.Log("Property: " + p.Name + ", threw exception: " + e);
			}
		}
	}

	/// <summary>
	/// Assigns every tuning property a built-in value; it is the fallback LoadCachedData uses when
	/// the cache cannot be read, and it replaces arrays wholesale with fresh instances.
	/// </summary>
	public static void SetDefaultValues()
	{
		LT_VERSION = "1.0.6";
		LT_MAX_RETRY_COUNT = 3;
        
		LT_NOTIFICATIONS_LIMIT = 42;
		LT_NOTIFICATION_POLL_DELAY = 30;
        LT_MAX_LEADERBOARD_COUNT = 100;
        LT_MAX_FB_FRIEND_COUNT = 5000;
        // 60 * 60 evaluates to 3600 as an int and is widened to the double property.
        LT_GIFT_REQUEST_DELAY = 60 * 60;

        LT_ASK_REVIEW_LAUNCH_COUNT = 2;
        LT_ASK_REVIEW_HOURS_BETWEEN_PROMPTS = 1;
        LT_ASK_REVIEW_HOURS_BEFORE_FIRST = 0;

        LT_COINS_EARNED_FBLOGIN = 1000;
        LT_COINS_EARNED_MIN_VALUE = 25;
        LT_COINS_EARNED_DISTANCE_PERCENT = 0.01f;
        LT_COINS_EARNED_SCORE_PERCENT = 0.001f;
        LT_COINS_EARNED_WIN = 250;
        LT_COINS_EARNED_LOSS = 50;

        LT_GIFT_MATERIAL_AMOUNT = 10;

        LT_COST_SPIN_RESPIN = 50;
		// Index 0 costs 0, then 75, 150, 375, 750; the _MP list below uses 0, 50, 100, 250, 500
		// instead.
		LT_COST_SPIN_UPGRADE = new int[] {0, 75, 150, 375, 750};
		LT_COST_CONTINUE_RUN = new int[] {100, 250, 500};
		
		LT_COST_SPIN_RESPIN_MP = 50;
		LT_COST_SPIN_UPGRADE_MP = new int[] {0, 50, 100, 250, 500};
		LT_COST_CONTINUE_RUN_MP = new int[] {75, 150, 300};
		
		LT_COST_CRAFT_RUE_ARROW_GET_NOW = 150;
		LT_COST_CRAFT_RUE_ARROW_INSTANT_BUY = 300;
		
		LT_COST_CRAFT_PRIMROSE_ARROW_GET_NOW = 275;
		LT_COST_CRAFT_PRIMROSE_ARROW_INSTANT_BUY = 550;
		
		LT_COST_CRAFT_KATNISS_ARROW_GET_NOW = 500;
		LT_COST_CRAFT_KATNISS_ARROW_INSTANT_BUY = 1000;
		
		// Get-now and instant-buy lists differ per tier, for example tier 1 is 250 versus 400 for
		// powerups and 300 versus 450 for passives.
		LT_COST_CRAFT_ATTRIBUTE_POWERUP_LEVEL_GET_NOW = new int[] {250, 625, 1200, 2225, 3500};
		LT_COST_CRAFT_ATTRIBUTE_POWERUP_LEVEL_INSTANT_BUY = new int[] {400, 800, 1600, 2800, 4000};

		LT_COST_CRAFT_ATTRIBUTE_PASSIVE_LEVEL_GET_NOW = new int[] {300, 675, 1250, 2275, 3550};
		LT_COST_CRAFT_ATTRIBUTE_PASSIVE_LEVEL_INSTANT_BUY = new int[] {450, 900, 1800, 3000, 4500};
		
		// Silver weight goes from 0.2 at distance 1500 to 1 at 5000; gold goes from 0.1 at 5000 to
		// 1 at 10000.
		LT_SPAWN_SILVER_DISTANCE_START = 1500f;
		LT_SPAWN_SILVER_DISTANCE_END = 5000f;
		LT_SPAWN_SILVER_WEIGHT_START = 0.2f;
		LT_SPAWN_SILVER_WEIGHT_END = 1f;
		
		LT_SPAWN_GOLD_DISTANCE_START = 5000f;
		LT_SPAWN_GOLD_DISTANCE_END = 10000f;
		LT_SPAWN_GOLD_WEIGHT_START = 0.1f;
		LT_SPAWN_GOLD_WEIGHT_END = 1f;
		
		LT_SPAWN_MATERIAL = 10;
		// These three sum to exactly 1.0 by default.
		LT_SPAWN_COMMON_PERCENT = 0.5f;
		LT_SPAWN_UNCOMMON_PERCENT = 0.35f;
		LT_SPAWN_RARE_PERCENT = 0.15f;
		
		LT_SPAWN_SPARK_ATTRIBUTE_ADJUST = 300;

		LT_GAMES_UNTIL_FREE_ARROWS = 3;

		LT_FREE_ARROWS_AMOUNT = 5;
		
		LT_CRAFT_UPDATE_DELAY = 1;
		LT_FTUE_CRAFT_TIME = 30;
		LT_KATNISS_ARROW_CRAFT_YIELD = 10;
		LT_KATNISS_ARROW_CRAFT_ELEMENT_1 = 36;
		LT_KATNISS_ARROW_CRAFT_ELEMENT_2 = 18;
		// 60*5 = 300, 60*3 = 180 and 60*1 = 60 for Katniss, Primrose and Rue; int products widened
		// to double.
		LT_KATNISS_ARROW_CRAFT_DELAY = 60*5;
		LT_PRIMROSE_ARROW_CRAFT_YIELD = 10;
		LT_PRIMROSE_ARROW_CRAFT_ELEMENT_1 = 24;
		LT_PRIMROSE_ARROW_CRAFT_ELEMENT_2 = 12;
		LT_PRIMROSE_ARROW_CRAFT_DELAY = 60*3;
		LT_RUE_ARROW_CRAFT_YIELD = 10;
		LT_RUE_ARROW_CRAFT_ELEMENT_1 = 12;
		LT_RUE_ARROW_CRAFT_ELEMENT_2 = 6;
		LT_RUE_ARROW_CRAFT_DELAY = 60*1;
		
		// Multiplier, magnet, speed and shield share identical defaults: elements 30/15/10,
		// 60/30/20, 120/60/40, 210/105/70, 330/165/110 across tiers 1 to 5.
		LT_MULTIPLIER1_ATTRB_CRAFT_ELEMENT_1 = 30;
		LT_MULTIPLIER1_ATTRB_CRAFT_ELEMENT_2 = 15;
		LT_MULTIPLIER1_ATTRB_CRAFT_ELEMENT_3 = 10;
		LT_MULTIPLIER1_ATTRB_CRAFT_DELAY = 60*15;
		
		LT_MULTIPLIER2_ATTRB_CRAFT_ELEMENT_1 = 60;
		LT_MULTIPLIER2_ATTRB_CRAFT_ELEMENT_2 = 30;
		LT_MULTIPLIER2_ATTRB_CRAFT_ELEMENT_3 = 20;
		LT_MULTIPLIER2_ATTRB_CRAFT_DELAY = 60*60;
		
		LT_MULTIPLIER3_ATTRB_CRAFT_ELEMENT_1 = 120;
		LT_MULTIPLIER3_ATTRB_CRAFT_ELEMENT_2 = 60;
		LT_MULTIPLIER3_ATTRB_CRAFT_ELEMENT_3 = 40;
		LT_MULTIPLIER3_ATTRB_CRAFT_DELAY = 60*60*8;
		
		LT_MULTIPLIER4_ATTRB_CRAFT_ELEMENT_1 = 210;
		LT_MULTIPLIER4_ATTRB_CRAFT_ELEMENT_2 = 105;
		LT_MULTIPLIER4_ATTRB_CRAFT_ELEMENT_3 = 70;
		LT_MULTIPLIER4_ATTRB_CRAFT_DELAY = 60*60*24;
		
		LT_MULTIPLIER5_ATTRB_CRAFT_ELEMENT_1 = 330;
		LT_MULTIPLIER5_ATTRB_CRAFT_ELEMENT_2 = 165;
		LT_MULTIPLIER5_ATTRB_CRAFT_ELEMENT_3 = 110;
		// 60*60*24*3 = 259200; the tier 1 to 4 delays are 900, 3600, 28800 and 86400.
		LT_MULTIPLIER5_ATTRB_CRAFT_DELAY = 60*60*24*3;
		
		// Magnet Upgrades
		LT_MAGNET1_ATTRB_CRAFT_ELEMENT_1 = 30;
		LT_MAGNET1_ATTRB_CRAFT_ELEMENT_2 = 15;
		LT_MAGNET1_ATTRB_CRAFT_ELEMENT_3 = 10;
		LT_MAGNET1_ATTRB_CRAFT_DELAY = 60*15;
		
		LT_MAGNET2_ATTRB_CRAFT_ELEMENT_1 = 60;
		LT_MAGNET2_ATTRB_CRAFT_ELEMENT_2 = 30;
		LT_MAGNET2_ATTRB_CRAFT_ELEMENT_3 = 20;
		LT_MAGNET2_ATTRB_CRAFT_DELAY = 60*60;
		
		LT_MAGNET3_ATTRB_CRAFT_ELEMENT_1 = 120;
		LT_MAGNET3_ATTRB_CRAFT_ELEMENT_2 = 60;
		LT_MAGNET3_ATTRB_CRAFT_ELEMENT_3 = 40;
		LT_MAGNET3_ATTRB_CRAFT_DELAY = 60*60*8;
		
		LT_MAGNET4_ATTRB_CRAFT_ELEMENT_1 = 210;
		LT_MAGNET4_ATTRB_CRAFT_ELEMENT_2 = 105;
		LT_MAGNET4_ATTRB_CRAFT_ELEMENT_3 = 70;
		LT_MAGNET4_ATTRB_CRAFT_DELAY = 60*60*24;
		
		LT_MAGNET5_ATTRB_CRAFT_ELEMENT_1 = 330;
		LT_MAGNET5_ATTRB_CRAFT_ELEMENT_2 = 165;
		LT_MAGNET5_ATTRB_CRAFT_ELEMENT_3 = 110;
		LT_MAGNET5_ATTRB_CRAFT_DELAY = 60*60*24*3;
		
		// Speed Upgrades
		LT_SPEED1_ATTRB_CRAFT_ELEMENT_1 = 30;
		LT_SPEED1_ATTRB_CRAFT_ELEMENT_2 = 15;
		LT_SPEED1_ATTRB_CRAFT_ELEMENT_3 = 10;
		LT_SPEED1_ATTRB_CRAFT_DELAY = 60*15;
		
		LT_SPEED2_ATTRB_CRAFT_ELEMENT_1 = 60;
		LT_SPEED2_ATTRB_CRAFT_ELEMENT_2 = 30;
		LT_SPEED2_ATTRB_CRAFT_ELEMENT_3 = 20;
		LT_SPEED2_ATTRB_CRAFT_DELAY = 60*60;
		
		LT_SPEED3_ATTRB_CRAFT_ELEMENT_1 = 120;
		LT_SPEED3_ATTRB_CRAFT_ELEMENT_2 = 60;
		LT_SPEED3_ATTRB_CRAFT_ELEMENT_3 = 40;
		LT_SPEED3_ATTRB_CRAFT_DELAY = 60*60*8;
		
		LT_SPEED4_ATTRB_CRAFT_ELEMENT_1 = 210;
		LT_SPEED4_ATTRB_CRAFT_ELEMENT_2 = 105;
		LT_SPEED4_ATTRB_CRAFT_ELEMENT_3 = 70;
		LT_SPEED4_ATTRB_CRAFT_DELAY = 60*60*24;
		
		LT_SPEED5_ATTRB_CRAFT_ELEMENT_1 = 330;
		LT_SPEED5_ATTRB_CRAFT_ELEMENT_2 = 165;
		LT_SPEED5_ATTRB_CRAFT_ELEMENT_3 = 110;
		LT_SPEED5_ATTRB_CRAFT_DELAY = 60*60*24*3;
		
		// Shield Upgrades
		LT_SHIELD1_ATTRB_CRAFT_ELEMENT_1 = 30;
		LT_SHIELD1_ATTRB_CRAFT_ELEMENT_2 = 15;
		LT_SHIELD1_ATTRB_CRAFT_ELEMENT_3 = 10;
		LT_SHIELD1_ATTRB_CRAFT_DELAY = 60*15;
		
		LT_SHIELD2_ATTRB_CRAFT_ELEMENT_1 = 60;
		LT_SHIELD2_ATTRB_CRAFT_ELEMENT_2 = 30;
		LT_SHIELD2_ATTRB_CRAFT_ELEMENT_3 = 20;
		LT_SHIELD2_ATTRB_CRAFT_DELAY = 60*60;
		
		LT_SHIELD3_ATTRB_CRAFT_ELEMENT_1 = 120;
		LT_SHIELD3_ATTRB_CRAFT_ELEMENT_2 = 60;
		LT_SHIELD3_ATTRB_CRAFT_ELEMENT_3 = 40;
		LT_SHIELD3_ATTRB_CRAFT_DELAY = 60*60*8;
		
		LT_SHIELD4_ATTRB_CRAFT_ELEMENT_1 = 210;
		LT_SHIELD4_ATTRB_CRAFT_ELEMENT_2 = 105;
		LT_SHIELD4_ATTRB_CRAFT_ELEMENT_3 = 70;
		LT_SHIELD4_ATTRB_CRAFT_DELAY = 60*60*24;
		
		LT_SHIELD5_ATTRB_CRAFT_ELEMENT_1 = 330;
		LT_SHIELD5_ATTRB_CRAFT_ELEMENT_2 = 165;
		LT_SHIELD5_ATTRB_CRAFT_ELEMENT_3 = 110;
		LT_SHIELD5_ATTRB_CRAFT_DELAY = 60*60*24*3;
		
		// Spark Luck Upgrades
		LT_SPARK1_ATTRB_CRAFT_ELEMENT_1 = 36;
		LT_SPARK1_ATTRB_CRAFT_ELEMENT_2 = 18;
		LT_SPARK1_ATTRB_CRAFT_ELEMENT_3 = 10;
		// Written as 25*60 here and 60*25 for ARROW1, both 1500; spark and arrow tiers use larger
		// counts (36/18, 72/36, ...) and delays 1500, 14400, 57600, 115200, 432000.
		LT_SPARK1_ATTRB_CRAFT_DELAY = 25*60;
		
		LT_SPARK2_ATTRB_CRAFT_ELEMENT_1 = 72;
		LT_SPARK2_ATTRB_CRAFT_ELEMENT_2 = 36;
		LT_SPARK2_ATTRB_CRAFT_ELEMENT_3 = 24;
		LT_SPARK2_ATTRB_CRAFT_DELAY = 60*60*4;
		
		LT_SPARK3_ATTRB_CRAFT_ELEMENT_1 = 144;
		LT_SPARK3_ATTRB_CRAFT_ELEMENT_2 = 72;
		LT_SPARK3_ATTRB_CRAFT_ELEMENT_3 = 48;
		LT_SPARK3_ATTRB_CRAFT_DELAY = 60*60*16;
		
		LT_SPARK4_ATTRB_CRAFT_ELEMENT_1 = 240;
		LT_SPARK4_ATTRB_CRAFT_ELEMENT_2 = 120;
		LT_SPARK4_ATTRB_CRAFT_ELEMENT_3 = 80;
		LT_SPARK4_ATTRB_CRAFT_DELAY = 60*60*32;
		
		LT_SPARK5_ATTRB_CRAFT_ELEMENT_1 = 360;
		LT_SPARK5_ATTRB_CRAFT_ELEMENT_2 = 180;
		LT_SPARK5_ATTRB_CRAFT_ELEMENT_3 = 120;
		LT_SPARK5_ATTRB_CRAFT_DELAY = 60*60*24*5;
		
		// Arrow Count Upgrades
		LT_ARROW1_ATTRB_CRAFT_ELEMENT_1 = 36;
		LT_ARROW1_ATTRB_CRAFT_ELEMENT_2 = 18;
		// Differs from SPARK1 only in the third element, 12 against 10.
		LT_ARROW1_ATTRB_CRAFT_ELEMENT_3 = 12;
		LT_ARROW1_ATTRB_CRAFT_DELAY = 60*25;
		
		LT_ARROW2_ATTRB_CRAFT_ELEMENT_1 = 72;
		LT_ARROW2_ATTRB_CRAFT_ELEMENT_2 = 36;
		LT_ARROW2_ATTRB_CRAFT_ELEMENT_3 = 24;
		LT_ARROW2_ATTRB_CRAFT_DELAY = 60*60*4;
		
		LT_ARROW3_ATTRB_CRAFT_ELEMENT_1 = 144;
		LT_ARROW3_ATTRB_CRAFT_ELEMENT_2 = 72;
		LT_ARROW3_ATTRB_CRAFT_ELEMENT_3 = 48;
		LT_ARROW3_ATTRB_CRAFT_DELAY = 60*60*16;
		
		LT_ARROW4_ATTRB_CRAFT_ELEMENT_1 = 240;
		LT_ARROW4_ATTRB_CRAFT_ELEMENT_2 = 120;
		LT_ARROW4_ATTRB_CRAFT_ELEMENT_3 = 80;
		LT_ARROW4_ATTRB_CRAFT_DELAY = 60*60*32;
		
		LT_ARROW5_ATTRB_CRAFT_ELEMENT_1 = 360;
		LT_ARROW5_ATTRB_CRAFT_ELEMENT_2 = 180;
		LT_ARROW5_ATTRB_CRAFT_ELEMENT_3 = 120;
		LT_ARROW5_ATTRB_CRAFT_DELAY = 60*60*24*5;
		
		LT_ARROW_CRAFT_YIELD_INCREASE = 5;
		
		LT_SPEED_START = 15;
		LT_SPEED_MID_DIST = 1500;
		LT_SPEED_MID = 25;
		LT_SPEED_MAX_DIST = 5000;
		LT_SPEED_MAX = 40;
		
		LT_SPEED_SHOOTING_FACTOR = 0.9f;
		LT_SPEED_BRANCHING_FACTOR = 0.85f;
		
		LT_CONTINUE_RUN_DECISION_TIMER = 6;
		LT_CONTINUE_RUN_RESTART_DELAY = 1.5f;
		LT_CONTINUE_RUN_SHIELD_TIMER = 2.5f;
		LT_CONTINUE_RUN_SPEED_KEEP_PERCENT = 0.9f;
		
		LT_AUTOMATIC_RESTART_DISTANCE = 250;
		
		LT_EXIT_SHOOTING_DISTANCE = 0.9375f;
		
		LT_CHASER_START_DISTANCE = 4.5f;
		LT_CHASER_DISTANCE = 1;
		LT_CHASER_INCREMENT = 3.5f;
		LT_CHASER_DECREMENT = 2.05f;
		LT_CHASER_INCREMENT_DEATH = 3.5f;
		LT_CHASER_TIME = 10;
		
		LT_BONUS_MULTIPLIER_VALUE = 2.5f;
		LT_BONUS_MULTIPLIER_TIME = 10;
		LT_BONUS_MULTIPLIER_TIME_INCREASE = 2;
		LT_BONUS_MAGNET_TIME = 10;
		LT_BONUS_MAGNET_TIME_INCREASE = 3;
		LT_BONUS_SHIELD_TIME = 10;
		LT_BONUS_SHIELD_TIME_INCREASE = 2;
		LT_BONUS_SPEED_VALUE = 55f;
		LT_BONUS_SPEED_TIME = 5f;
		LT_BONUS_SPEED_TIME_INCREASE = 0.5f;
		
		LT_OBSTACLE_EASY_DISTANCE = 1000;
		LT_OBSTACLE_MEDIUM_DISTANCE = 3000;
		LT_OBSTACLE_HARD_DISTANCE = 8000;
		// 999999 leaves the insane tier without a practical distance ceiling.
		LT_OBSTACLE_INSANE_DISTANCE = 999999;

		LT_SCORE_JUMP = 75;
		LT_SCORE_SLIDE = 75;
		LT_SCORE_BREAK = 75;
		LT_SCORE_HIT_TARGET = 100;
		// The 100f literal forces float division, giving 0.1; written as 10 / 100 with two ints,
		// it would evaluate to 0.
		LT_SCORE_HIT_STREAK_MULTIPLIER = 10 / 100f;
		
		LT_SCORE_HIT_BONUS_DECENT = 100;
		LT_SCORE_HIT_BONUS_GOOD = 250;
		LT_SCORE_HIT_BONUS_GREAT = 500;
		LT_SCORE_HIT_BONUS_PERFECT = 1000;

		LT_SCORE_SPARK_BRONZE = 10;
		LT_SCORE_SPARK_SILVER = 50;
		LT_SCORE_SPARK_GOLD = 100;

		LT_ARROW_KATNISS_MULTI = 9;
		LT_ARROW_PRIMROSE_MULTI = 6;
		LT_ARROW_RUE_MULTI = 3;
		
		LT_RANK_1_WEIGHT = 30;
		LT_RANK_2_WEIGHT = 25;
		LT_RANK_3_WEIGHT = 20;
		LT_RANK_4_WEIGHT = 10;
		LT_RANK_5_WEIGHT = 5;
		// Six entries per ranked array, increasing monotonically, for example the multiplier runs
		// 1.25 up to 2.5 in steps of 0.25.
		LT_RANKED_MULTIPLIER = new float[] {1.25f,1.5f,1.75f,2f,2.25f,2.5f};
		LT_RANKED_ACTION_ADDER = new int[] {100,150,200,250,350,500};
		LT_RANKED_HIT_TARGET_ADDER = new int[] {25,50,75,100,150,250};
		
		LT_ACH_SINGLE_SCORE = new int[] {25000, 50000, 75000};
		LT_ACH_SINGLE_DISTANCE = new int[] {3000, 6000, 9000};
		LT_ACH_SINGLE_SPARK = new int[] {75, 125, 200};
		
		LT_ACH_TOTAL_SCORE = new int[] {125000, 250000, 500000};
		LT_ACH_TOTAL_DISTANCE = new int[] {50000, 150000, 300000};
		LT_ACH_TOTAL_SPARK = new int[] {500, 1000, 2000};
		
		LT_ACH_TOTAL_TARGET = new int[] {50, 250, 500};
		LT_ACH_TOTAL_MATERIALS = new int[] {250, 500, 1000};
		LT_ACH_TOTAL_CRAFT_ARROWS = new int[] {5, 25, 50};
		LT_ACH_TOTAL_CRAFT_ATTRIBUTE = new int[] {1, 5, 10};
		
		// Match counts have five tiers, unlike the three-tier totals above.
		LT_ACH_TOTAL_MATCH = new int[] {15, 30, 75, 150, 300};
		LT_ACH_TOTAL_MATCH_WIN = new int[] {5, 25, 50, 100, 200};
		
	}

	/// <summary>
	/// Restores tuning from the cache file written by SaveToCache; any exception on the way
	/// (missing file, formatter failure, bad cast) switches to SetDefaultValues, so after this call
	/// every property holds either cached or default values, unless Deserialize returns false
	/// without throwing.
	/// </summary>
	public static void LoadCachedData()
	{
		try
		{
	        // Load Cached Copy
	        using Stream tempCacheStream = File.Open(Path.Combine(Application.persistentDataPath, LT_CACHE_NAME), FileMode.Open);
			// The file content is one object written by GameFormatter.Serialize in SaveToCache,
			// cast back to the JSON string it was.
			GameFormatter gFormatter = new GameFormatter();
			string tempPlayerSaveData = (string)gFormatter.Deserialize(tempCacheStream);
	        // Closing here releases the file before parsing; the using declaration still disposes
	        // the stream at the end of the try block, including when an exception is thrown.
	        tempCacheStream.Close();

			// The as-cast yields null rather than throwing when the parsed JSON is not an object.
			Dictionary<string, object> jsonContent = Json.Deserialize(tempPlayerSaveData) as Dictionary<string, object>;
			
			// Only a typed ref target for Deserialize; the values that matter are the static
			// properties read afterwards.
			LiveTuning LTTemp = new LiveTuning();
			// When this returns false without throwing, nothing is logged and SetDefaultValues is
			// not called, so properties keep whatever they held before the call.
			if(Serializable.Deserialize<LiveTuning>(jsonContent, ref LTTemp))
			{
				Debug.Log("LT Data Load Success, Version: " + LiveTuning.LT_VERSION);
			}
		}
		catch(Exception e)
		{
			Debug.Log(e.ToString());
			// Runs on every exception path, so a fresh install with no cache file still ends up
			// with full defaults.
			SetDefaultValues();
			Debug.Log("LT Data Load Success, Version: " + LiveTuning.LT_VERSION);
		}
	}

	/// <summary>
	/// Coroutine that must be driven by a MonoBehaviour's StartCoroutine; it fetches tuning data,
	/// applies it, saves it to the cache and notifies listeners, and on any failure it leaves
	/// current values in place.
	/// </summary>
	public static IEnumerator DownloadAndUpdateFromServer()
    {
        Debug.Log("START COROUTINE: DownloadAndUpdateFromServer()");
        // Unity's WWW starts the request as soon as it is constructed.
        WWW www = new WWW(URL);
        // Yielding the WWW suspends the coroutine until the download completes or fails.
        yield return www;

        // A non-null error covers network and HTTP failures; the values already loaded stay
        // untouched.
        if (www.error != null)
        {
            Debug.LogWarning("Download Error: " + www.error);
        }
        else if (www.bytes.Length > 0)
        {
            // Reached only when no error was reported and the body is non-empty; an empty body
            // falls through to the final warning instead.
            Debug.Log("Download successful! Byte Length: " + www.bytes.Length);

			try
			{				
				// Wraps the downloaded bytes so the same GameFormatter decoding used for the cache
				// file can read them.
				Stream stream = new MemoryStream(www.bytes);
				GameFormatter gFormatter = new GameFormatter();
				// A payload that is not a formatter-wrapped string throws here or on the cast, and
				// the catch below logs it without touching the cache or raising the event.
				string tempPlayerSaveData = (string)gFormatter.Deserialize(stream);
		        stream.Close();

				Dictionary<string, object> jsonContent = Json.Deserialize(tempPlayerSaveData) as Dictionary<string, object>;
				LiveTuning LTTemp = new LiveTuning();
				// Cache save and notification happen only after this succeeds, so a payload that
				// fails to deserialize never overwrites a good cache file.
				if(Serializable.Deserialize<LiveTuning>(jsonContent, ref LTTemp))
				{
					Debug.Log("LT Data Download & Load Success: Version: " + LiveTuning.LT_VERSION);
					// Saving before raising the event means a throw from SaveToCache lands in the
					// catch and listeners are not notified.
					SaveToCache();
					// The null check skips the call when no handler is subscribed, since invoking
					// a null delegate would throw.
					if(LiveTuneUpdated != null)
					{
						LiveTuneUpdated();
					}
				}
			}
			catch(Exception e)
			{
				// Logged at normal level, unlike the network failure branches, which use
				// LogWarning.
				Debug.Log(e.ToString());
			}	
        }
        else
        {
            // A successful response with zero bytes is treated as a failure and changes nothing.
            Debug.LogWarning("Download Error: No data in www.bytes!");
        }
    }

    /// <summary>
    /// Writes the current tuning to the cache file in the layout LoadCachedData reads back: a JSON
    /// string produced by MiniJSON, wrapped by GameFormatter.
    /// </summary>
    private static void SaveToCache()
    {
		// The instance only gives Serialize a typed object; it carries no instance fields.
		LiveTuning baseLiveTuningToSaveData = new LiveTuning();
		
		// Serialize produces the dictionary that Json.Serialize turns into text, the reverse of
		// the Json.Deserialize then Serializable.Deserialize order used when loading.
		Dictionary<string, object> data = Serializable.Serialize<LiveTuning>(baseLiveTuningToSaveData);
		string dataString = Json.Serialize(data);
        // FileMode.Create truncates an existing cache file or makes a new one, so each save fully
        // replaces the previous contents.
        Stream cacheStream = File.Open(Path.Combine(Application.persistentDataPath, LT_CACHE_NAME), FileMode.Create);
		GameFormatter gFormatter = new GameFormatter();
		// The JSON text is stored as a single string object, matching the string cast in
		// LoadCachedData and in the download path.
		gFormatter.Serialize(cacheStream, dataString);
        cacheStream.Close();
        Debug.Log("LT_CacheData Save Success");
    }

	#region Event declarations
	/// <summary>
	/// Raised only by DownloadAndUpdateFromServer after a successful load and cache save;
	/// LoadCachedData and SetDefaultValues never raise it.
	/// </summary>
	public static event Action LiveTuneUpdated;
	
	#endregion
}
