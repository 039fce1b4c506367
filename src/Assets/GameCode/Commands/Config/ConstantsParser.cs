/*
 * Copies the "const" section into static fields on Constants, which become global tuning values
 * for bidding, training, condition, practice matches, XP growth and coin income. A few fields are
 * derived from the raw JSON numbers rather than copied. It also writes two shutdown date strings
 * into injected storage under fixed keys. Because the values are static, each later config load
 * overwrites the earlier one for all readers.
 */
using UnityEngine;

using LitJson;

using Alsanor.RoadToGlory.Persistance;

namespace Alsanor.RoadToGlory.Commands.Config
{	
	public class ConstantsParser : IConstantsParser
	{
		[Inject]
		public IBaconStorage BaconStorage { get; set; }
		
		/// <summary>
		/// Reads each field by its JSON name into the matching Constants field. Doubles are
		/// narrowed to float. Parse order does not matter here, except that the per-second income
		/// is derived from the per-hour value, so that value must be assigned first.
		/// </summary>
		public void Parse (JsonData json)
		{
			Constants.DRILL_TIMEOUT = json.ParseInt32("drill_timeout");
			Constants.PLAYER_CARD_TIMEOUT = json.ParseInt32("player_card_timeout");
			Constants.MAX_BIDDING_ITEMS	= json.ParseInt32("max_bidding_items");
			Constants.BID_INCREMENT_TIME = json.ParseInt32("bid_increment_time");
			Constants.COST_PER_BID = json.ParseInt32("cost_per_bid");
			Constants.AI_BIDDING_TIME_UPPER_BOUND = (float)json.ParseDouble("ai_bidding_time_upper_bound");
			Constants.AI_BIDDING_TIME_LOWER_BOUND = (float)json.ParseDouble("ai_bidding_time_lower_bound");
			Constants.NEXT_BID_START = json.ParseInt32("next_bid_start");
			
			Constants.CARD_TRAINING_TOKEN_PRICE_PER_HOUR = (float)json.ParseDouble("card_training_token_price_per_hour");
			Constants.SPEED_UP_TEAM_DRILLS_PRICE_PER_HOUR = (float)json.ParseDouble("speed_up_team_drills_price_per_hour");

            Constants.PLAYER_MAX_CONDITION = (float)json.ParseDouble("condition_max");
            Constants.CONDITION_DAILY_REST = (float)json.ParseDouble("condition_daily_rest");

			Constants.MERCH_MAX_COINS = json.ParseInt32("tickets_max_coins");
			Constants.MERCH_COINS_PER_HOUR = json.ParseInt32("tickets_coins_per_hour");
			// Per-second income is the hourly figure spread over the 3600 seconds of an hour. For
			// example, 360 coins per hour gives 0.1 coins per second. The float divisor keeps the
			// fraction.
			Constants.MERCH_COINS_PER_SECOND = Constants.MERCH_COINS_PER_HOUR / 3600f;

			Constants.CONDITION_TOKEN_RESTAMOUNT = (float)json.ParseDouble("condition_token_restamount");
			Constants.CONDITION_RESET_DISCOUNT = (float)json.ParseDouble("condition_rest_all_discount");

            Constants.XP_GROWTH_BASE = json.ParseInt32("xp_growth_base");
            Constants.XP_GROWTH_DELTA = json.ParseInt32("xp_growth_delta");
            Constants.XP_REDUCTION_PER_AGE_OVER18 = (float)json.ParseDouble("xp_reduction_per_age_over18");

			Constants.PRACTICE_MATCH_TIME_THRESHOLD = json.ParseInt32("practice_match_time_treshold");
			Constants.PRACTICE_MATCH_TIME_SHIFT = json.ParseInt32("practice_match_time_shift");
			Constants.PRACTICE_MATCH_REFRESH_COST = json.ParseInt32("practice_match_refresh_cost");
			Constants.PRACTICE_MATCH_EXTRA_MATCH_COST = json.ParseInt32("practice_match_extra_match_cost");

			Constants.CONDITION_USAGE_LOW = (float)json.ParseDouble("condition_usage_l");
			Constants.CONDITION_USAGE_MEDIUM = (float)json.ParseDouble("condition_usage_m");
			Constants.CONDITION_USAGE_HIGH = (float)json.ParseDouble("condition_usage_h");

			// The JSON holds the skip time in seconds. Dividing by the 86400 seconds in a day
			// stores it in days, so 43200 becomes 0.5.
			Constants.INJURY_TOKEN_INJURY_SKIPTIME_IN_DAYS = json.ParseInt32("medpack_token_injury_skiptime") / 86400f;

			Constants.TEAM_MINIMUM_PLAYERS = json.ParseInt32("team_minimum_players");

			Constants.SHOW_GAME_SHUTDOWN = json.ParseBool("bacon_shutdown_show");
			Constants.SHOW_GAME_SHUTDOWN_IAP = json.ParseBool("bacon_shutdown_show_iap");
			// The same constant serves as both the JSON field name and the storage key, so the
			// stored text keeps the JSON's name.
			var gameShutoffDate = json.ParseString(Constants.GAME_SHUTDOWN_DATE_KEY);
			BaconStorage.SaveText(Constants.GAME_SHUTDOWN_DATE_KEY, gameShutoffDate, false);
			var gameShutoffDateIap = json.ParseString(Constants.GAME_SHUTDOWN_DATE_IAP_KEY);
			BaconStorage.SaveText(Constants.GAME_SHUTDOWN_DATE_IAP_KEY, gameShutoffDateIap, false);
		}
		
		public string JsonKey ()
		{
			return "const";
		}
	}
}
