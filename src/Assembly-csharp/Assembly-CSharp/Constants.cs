/*
 * Holds game-wide tuning values and lookup tables in one place: layout numbers, colours, the
 * formation grid, league, simulation, XP, bidding and transfer-market limits, and string keys.
 * Colours are built from 0–255 channel values divided by 255, because a UnityEngine Color takes
 * 0–1 floats. The dictionaries map player types and qualities to colours, and formation grid
 * points to positions and pixel offsets. Fields declared const are fixed. Static fields can be
 * reassigned at runtime, and those without an initializer start at zero until something assigns
 * them.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.RoadToGlory.Teams;

/// <summary>
/// Every member is static or const, so callers read them through the class name without an
/// instance; const values are compiled into the code that uses them, while static fields are shared
/// and can change at runtime.
/// </summary>
public class Constants
{
	// UI
	public const int SIMULATOR_START_Y = 710;
	public const int SIMULATOR_START_X = 600;
	public const int SIMULATOR_X_GAP = 75;
	public const int SIMULATOR_Y_GAP = 80;

	/// <summary>
	/// Shared mutable flag, starting false; any code can flip it, so it holds only the last value
	/// written.
	/// </summary>
	public static bool IsLoadingShown = false;

	// Team
	public static Color PROGRESS_GOLD = new Color (255.0f / 255.0f, 219.0f / 255.0f, 14.0f / 255.0f);
	public static Color PROGRESS_ORANGE = new Color (255.0f / 255.0f, 93.0f / 255.0f, 0.0f / 255.0f);
	public static Color PROGRESS_GREEN = new Color (154.0f / 255.0f, 235.0f / 255.0f, 12.0f / 255.0f);
	
	public static Color HEADER_GREY = new Color (70.0f / 255.0f, 70.0f / 255.0f, 70.0f / 255.0f);

	public static Color COMPARE_HIGHER = new Color (190.0f / 255.0f, 215.0f / 255.0f, 170.0f / 255.0f);
	public static Color COMPARE_LOWER = new Color (215.0f / 255.0f, 150.0f / 255.0f, 150.0f / 255.0f);
	public static Color COMPARE_EQUAL = new Color (200.0f / 255.0f, 200.0f / 255.0f, 200.0f / 255.0f);

	public static Color COLOR_STR = new Color (230.0f / 255.0f, 0.0f / 255.0f, 47.0f / 255.0f); 
	public static Color COLOR_AMC = new Color (240.0f / 255.0f, 90.0f / 255.0f, 40.0f / 255.0f);
	public static Color COLOR_MC = new Color (235.0f / 255.0f, 128.0f / 255.0f, 0.0f / 255.0f);
	/// <summary>
	/// COLOR_WING is used for both LW and RW, and COLOR_BACK for both LB and RB, in ColorForType
	/// below.
	/// </summary>
	public static Color COLOR_WING = new Color (195.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
	public static Color COLOR_BACK = new Color (80.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
	public static Color COLOR_DMC = new Color (0.0f / 255.0f, 165.0f / 255.0f, 155.0f / 255.0f);
	public static Color COLOR_CB = new Color (50.0f / 255.0f, 185.0f / 255.0f, 255.0f / 255.0f);
	public static Color COLOR_GK = new Color (100.0f / 255.0f, 100.0f / 255.0f, 100.0f / 255.0f);

	// New Design

	// Base
	public static Color WHITE = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
	public static Color LIGHT_GREY = new Color(230.0f / 255.0f, 230.0f / 255.0f, 230.0f / 255.0f);
	public static Color DARK_GREY = new Color(180.0f / 255.0f, 180.0f / 255.0f, 180.0f / 255.0f);
	public static Color UI_TEXT_GRAY = new Color(95.0f / 255.0f, 95.0f / 255.0f, 95.0f / 255.0f);

	public static Color COLOR_DISABLED_NAV_BUTTON = new Color(150.0f / 255.0f, 150.0f / 255.0f, 150.0f / 255.0f);

	public static Color COLOR_MATCHES_DARKYELLOW_TEXT = new Color(100.0f / 255.0f, 50.0f / 255.0f, 0f / 255.0f);
	public static Color COLOR_MATCHES_YELLOW_TEXT = new Color(182.0f / 255.0f, 134.0f / 255.0f, 24.0f / 255.0f);
	public static Color COLOR_MATCHES_BLUE_TEXT = new Color(15.0f / 255.0f, 15.0f / 255.0f, 25.0f / 255.0f);
	public static Color COLOR_MATCHES_BLUE_SEPARATOR = new Color(41.0f / 255.0f, 171.0f / 255.0f, 226.0f / 255.0f);
	public static Color COLOR_MATCHES_DARK_SEPARATOR = new Color(21.0f / 255.0f, 86.0f / 255.0f, 113.0f / 255.0f);

	public static Color COLOR_NEXT_DIVISION = new Color(205.0f / 255.0f, 235.0f / 255.0f, 210.0f / 255.0f);
	public static Color COLOR_STAYS_LEAGUE = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);

	public static Color COLOR_PLAYER_STAT_UP_OUTLINE = new Color(74.0f / 255.0f, 112.0f / 255.0f, 6f / 255.0f);
	public static Color COLOR_PLAYER_LEVEL_UP_OUTLINE = new Color(135.0f / 255.0f, 97.0f / 255.0f, 7.0f / 255.0f);
	public static Color COLOR_PLAYER_GAINED_XP_OUTLINE = new Color(70.0f / 255.0f, 70.0f / 255.0f, 70.0f / 255.0f);

	public static Color COLOR_SHOP_PRODUCT_AMOUNT_OUTLINE = new Color(59.0f / 255.0f, 59.0f / 255.0f, 59.0f / 255.0f);
	public static Color COLOR_SHOP_PRODUCT_PURCHASE_OUTLINE = new Color(40.0f / 255.0f, 84.0f / 255.0f, 24.0f / 255.0f);

	public static Color COLOR_TRANSFER_MARKET_WINNING = new Color(40.0f / 255.0f, 143.0f / 255.0f, 24.0f / 255.0f);
	public static Color COLOR_TRANSFER_MARKET_QUALIFIED = new Color(183.0f / 255.0f, 187.0f / 255.0f, 0.0f / 255.0f);
	public static Color COLOR_TRANSFER_MARKET_LOSING = new Color(255.0f / 255.0f, 70.0f / 255.0f, 70.0f / 255.0f);

	/// <summary>
	/// Looking up a PlayerTypes value that is not listed here throws KeyNotFoundException. The ALL
	/// entry multiplies every channel, alpha included, by 0.9, giving black at 0.9 opacity.
	/// </summary>
	public static Dictionary<PlayerTypes, Color> ColorForType = new Dictionary<PlayerTypes, Color>
	{
		{ PlayerTypes.NONE, Color.black },
		{ PlayerTypes.GK, COLOR_GK },
		{ PlayerTypes.STR, COLOR_STR },
		{ PlayerTypes.LW, COLOR_WING },
		{ PlayerTypes.RW, COLOR_WING },
		{ PlayerTypes.RB, COLOR_BACK },
		{ PlayerTypes.LB, COLOR_BACK },
		{ PlayerTypes.AMC, COLOR_AMC },
		{ PlayerTypes.MC, COLOR_MC },
		{ PlayerTypes.DMC, COLOR_DMC },
		{ PlayerTypes.CB, COLOR_CB },
		{ PlayerTypes.ALL, Color.black * .9f },
	};

	/// <summary>
	/// Only Bronze, Silver and Gold have entries. Bronze and Gold share the same dark colour (90,
	/// 40, 0).
	/// </summary>
	public static Dictionary<PlayerQuality, Color> DarkColorForQuality = new Dictionary<PlayerQuality, Color>
	{
		{PlayerQuality.Bronze, new Color(90.0f / 255.0f, 40.0f / 255.0f, 0.0f / 255.0f)},
		{PlayerQuality.Silver, new Color(70.0f / 255.0f, 70.0f / 255.0f, 70.0f / 255.0f)},
		{PlayerQuality.Gold, new Color(90.0f / 255.0f, 40.0f / 255.0f, 0.0f / 255.0f)},
	};

	/// <summary>
	/// Gold's light colour (95, 40, 0) is close to its dark colour, while Bronze and Silver differ
	/// more between the two tables.
	/// </summary>
	public static Dictionary<PlayerQuality, Color> LightColorForQuality = new Dictionary<PlayerQuality, Color>
	{
		{PlayerQuality.Bronze, new Color(150.0f / 255.0f, 90.0f / 255.0f, 55.0f / 255.0f)},
		{PlayerQuality.Silver, new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f)},
		{PlayerQuality.Gold, new Color(95.0f / 255.0f, 40.0f / 255.0f, 0.0f / 255.0f)},
	};

	// Formation

	public static Dictionary<GridPoint, PlayerTypes> GridPointToPlayerType = new Dictionary<GridPoint, PlayerTypes>{
		{new GridPoint(2, 1), PlayerTypes.STR},
		{new GridPoint(3, 1), PlayerTypes.STR},
		{new GridPoint(4, 1), PlayerTypes.STR},
		{new GridPoint(2, 2), PlayerTypes.AMC},
		{new GridPoint(3, 2), PlayerTypes.AMC},
		{new GridPoint(4, 2), PlayerTypes.AMC},
		{new GridPoint(2, 3), PlayerTypes.MC},
		{new GridPoint(3, 3), PlayerTypes.MC},
		{new GridPoint(4, 3), PlayerTypes.MC},
		{new GridPoint(2, 4), PlayerTypes.DMC},
		{new GridPoint(3, 4), PlayerTypes.DMC},
		{new GridPoint(4, 4), PlayerTypes.DMC},
		{new GridPoint(2, 5), PlayerTypes.CB},
		{new GridPoint(3, 5), PlayerTypes.CB},
		{new GridPoint(4, 5), PlayerTypes.CB},
		{new GridPoint(1, 2), PlayerTypes.LW},
		{new GridPoint(1, 3), PlayerTypes.LW},
		{new GridPoint(1, 4), PlayerTypes.LB},
		{new GridPoint(1, 5), PlayerTypes.LB},

		{new GridPoint(5, 2), PlayerTypes.RW},
		{new GridPoint(5, 3), PlayerTypes.RW},
		{new GridPoint(5, 4), PlayerTypes.RB},
		{new GridPoint(5, 5), PlayerTypes.RB},

		{new GridPoint(3, 6), PlayerTypes.GK},	
	};

	/// <summary>
	/// Uses the same 24 grid points as GridPointToPlayerType: 15 centre points in columns 2–4, 8
	/// side points in columns 1 and 5, and the goalkeeper. Centre columns shift sideways by −50, 0
	/// and +50. Side columns shift vertically, alternating +50 on rows 2 and 4 and −50 on rows 3
	/// and 5. For example, (1, 3) is an LW point moved by (0, −50).
	/// </summary>
	public static Dictionary<GridPoint, Vector2> GridPointOffset = new Dictionary<GridPoint, Vector2>{
		{new GridPoint(2, 1), new Vector2(-50,0)},
		{new GridPoint(3, 1), new Vector2(0,0)},
		{new GridPoint(4, 1), new Vector2(50,0)},
		{new GridPoint(2, 2), new Vector2(-50,0)},
		{new GridPoint(3, 2), new Vector2(0,0)},
		{new GridPoint(4, 2), new Vector2(50,0)},
		{new GridPoint(2, 3), new Vector2(-50,0)},
		{new GridPoint(3, 3), new Vector2(0,0)},
		{new GridPoint(4, 3), new Vector2(50,0)},
		{new GridPoint(2, 4), new Vector2(-50,0)},
		{new GridPoint(3, 4), new Vector2(0,0)},
		{new GridPoint(4, 4), new Vector2(50,0)},
		{new GridPoint(2, 5), new Vector2(-50,0)},
		{new GridPoint(3, 5), new Vector2(0,0)},
		{new GridPoint(4, 5), new Vector2(50,0)},
		{new GridPoint(1, 2), new Vector2(0,50)},
		{new GridPoint(1, 3), new Vector2(0,-50)},
		{new GridPoint(1, 4), new Vector2(0,50)},
		{new GridPoint(1, 5), new Vector2(0,-50)},

		{new GridPoint(5, 2), new Vector2(0,50)},
		{new GridPoint(5, 3), new Vector2(0,-50)},
		{new GridPoint(5, 4), new Vector2(0,50)},
		{new GridPoint(5, 5), new Vector2(0,-50)},

		{new GridPoint(3, 6), new Vector2(0,0)},						
	};

	/// <summary>
	/// Equals the goalkeeper point (3, 6). The player grid is 5 wide and 6 high, matching the
	/// largest x and y used in the formation tables. The field height of 9 is larger than the
	/// player grid.
	/// </summary>
	public static GridPoint GOAL_POSITION = new GridPoint(3, 6);
	public const int FIELD_HEIGHT = 9;
	public const int FIELD_WIDTH = 5;

	public const int PLAYER_GRID_HEIGHT = 6;
	public const int PLAYER_GRID_WIDTH = 5;
	/// <summary>
	/// Neither timeout has an initializer, so both read 0 until assigned.
	/// </summary>
	public static int DRILL_TIMEOUT;
	public static int PLAYER_CARD_TIMEOUT;
	/// <summary>
	/// A .NET custom format with a four-digit year, then month, day, hour 0–23 without a leading
	/// zero, minutes, seconds and milliseconds; hour nine prints as "9", not "09".
	/// </summary>
	public const string TIME_FORMAT = "yyyy-MM-dd H:mm:ss.fff";

	/// <summary>
	/// Bidding settings are static rather than const, so they can be changed at runtime.
	/// </summary>
	public static int MAX_BIDDING_ITEMS = 12;
	public static int BID_INCREMENT_TIME = 10;
	public static int COST_PER_BID = 1;
	/// <summary>
	/// The AI bidding bounds are fractions with lower 0.25 below upper 0.75; any code that draws
	/// between them depends on that order.
	/// </summary>
	public static float AI_BIDDING_TIME_UPPER_BOUND = 0.75f;
	public static float AI_BIDDING_TIME_LOWER_BOUND = 0.25f;
	public static int NEXT_BID_START = 30;

	// Refresh and buy competition
	public static float CARD_TRAINING_TOKEN_PRICE_PER_HOUR;
	public static float SPEED_UP_TEAM_DRILLS_PRICE_PER_HOUR;
	public static int HEAL_INJURY_TOKEN_PRICE;
	public static float PLAYER_MAX_CONDITION = 100.0f;
	public static float SKIP_CHALLENGE_PRICE;
	public static float CONDITION_RESET_DISCOUNT;
	public static float CONDITION_TOKEN_RESTAMOUNT;

	// Merch
	public static int MERCH_COINS_PER_HOUR;
	/// <summary>
	/// Nothing here derives the per-second rate from MERCH_COINS_PER_HOUR; both start at zero, and
	/// each must be set on its own.
	/// </summary>
	public static float MERCH_COINS_PER_SECOND;
	public static int MERCH_MAX_COINS;

	// League
	public const int LEAGUE_CHAMPIONS = 4;
	public const int LEAGUE_NEXT = 7;
	public const int LEAGUE_MATCH_DAYS = 26;

	public static int MATCH_PREPARE_MARKS = 2;

	// Simulation
	public static int PRICE_INCREASE_PER_BID = 100;
	/// <summary>
	/// SIM_DELAY is 50 ms, written as 50 / 1000 seconds. At one tick per delay, 500 ticks would
	/// take 500 × 0.05 = 25 seconds.
	/// </summary>
	public const int TOTAL_SIMULATION_TICKS = 500;
	public const float SIM_DELAY = 50.0f / 1000.0f;

	public const int TOTAL_MATCH_LENGTH = 90;

	public const int LIVE_MATCH_DURATION_IN_SECONDS = 300;

	// XP System
	public static int XP_GROWTH_BASE = 240;
	public static int XP_GROWTH_DELTA = 9;
	public static float XP_REDUCTION_PER_AGE_OVER18 = 1;



	// Practice match
	public static int PRACTICE_MATCH_TIME_THRESHOLD;
	public static int PRACTICE_MATCH_TIME_SHIFT;
	public static int PRACTICE_MATCH_REFRESH_COST;
	public static int PRACTICE_MATCH_EXTRA_MATCH_COST;
	public const float GET_MATCH_INFO_RETRY_DURATION = 3f;

	// Transfer Market
	// Number of bidders available per league type
	public const int TRANSFER_MARKET_BIDDERS_GOLD_MIN = 3;
	public const int TRANSFER_MARKET_BIDDERS_GOLD_MAX = 10;

	public const int TRANSFER_MARKET_BIDDERS_SILVER_MIN = 2;
	public const int TRANSFER_MARKET_BIDDERS_SILVER_MAX = 5;

	public const int TRANSFER_MARKET_BIDDERS_BRONZE_MIN = 1;
	public const int TRANSFER_MARKET_BIDDERS_BRONZE_MAX = 2;

	// Situation analysis constants
	public static float CONDITION_DAILY_REST;
	public static float CONDITION_USAGE_LOW;
	public static float CONDITION_USAGE_MEDIUM;
	public static float CONDITION_USAGE_HIGH;
	public static float INJURY_TOKEN_INJURY_SKIPTIME_IN_DAYS;

	/// <summary>
	/// readonly stops the field from being reassigned, but entries can still be added or changed.
	/// Only rounds 1–3 have keys, and indexing any other round throws, so such rounds need
	/// DEFAULT_ROUND_DURATION, which equals round 3's 10.
	/// </summary>
	public static readonly Dictionary<int, int>  ROUND_DURATIONS = new Dictionary<int, int> {
		{ 1, 20},
		{ 2, 15},
		{ 3, 10},
	};
	public const int DEFAULT_ROUND_DURATION = 10;
	/// <summary>
	/// Cup unlock level is static and starts at 2.
	/// </summary>
	public static int CUP_UNLOCK_LEVEL = 2;

	public static string GOOGLE_PLAY_STORE_LINK = "https://play.google.com/store/apps/details?id=YOUR_PLAY_STORE_APP_ID";
	public static string APPLE_APP_STORE_LINK = "https://itunes.apple.com/app/idYOUR_APP_STORE_ID";

	// Tooltip constant
	public static int TEAM_MINIMUM_PLAYERS = 11;


	// Events
	public const string VIEWED_CUSTOMIZATION = "viewed_customization_screen";
	/// <summary>
	/// Fixed event-name strings; they must match exactly wherever the events are recorded or read.
	/// </summary>
	public const string PURCHASED_FIRST_TRANSFER_PLAYER = "purchased_first_transfer_player";
	public const string CheatEvent = "cheat_event";

	/// <summary>
	/// Both shutdown notices start off.
	/// </summary>
	public static bool SHOW_GAME_SHUTDOWN = false;
	public static bool SHOW_GAME_SHUTDOWN_IAP = false;

	/// <summary>
	/// String keys for storing shutdown dates, one general and one for in-app purchases.
	/// </summary>
	public static string GAME_SHUTDOWN_DATE_KEY = "bacon_shutdown_date";
	public static string GAME_SHUTDOWN_DATE_IAP_KEY = "bacon_shutdown_date_iap";

	public const string UNVALIDATED_PURCHASES = "unvalidated_purchases";
}
