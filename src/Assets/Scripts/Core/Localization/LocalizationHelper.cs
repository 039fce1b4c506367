/*
 * Maps game enums and identifiers to localization keys, and for some of them to translated text.
 * Fixed enum-to-key tables are held in static dictionaries shared by every instance. Sponsor keys
 * are instead built from a string pattern. Most key lookups go through GetValueFromDictionary, so
 * an unmapped value yields the placeholder "missing_key" rather than an exception. Only the
 * player-type and drill-type methods pass the key on to the injected LocalizationService and
 * return translated text; the rest return the raw key for the caller to translate.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Localization
{
    public class LocalizationHelper : ILocalizationHelper
    {
        /// <summary>
        /// Injected service used only by the methods that return translated text; the key-only
        /// methods work without it.
        /// </summary>
        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        private static readonly Dictionary<StatsType, string> _statsKeyNames = new Dictionary<StatsType, string>
        {
            {StatsType.Pass, "player_details_passing"},
            {StatsType.Scoring, "player_details_shooting"},
            {StatsType.Control, "player_details_control"},
            {StatsType.Blocking, "player_details_blocking"},
            {StatsType.Intercept, "player_details_intercept"},
            {StatsType.Tackling, "player_details_tackling"}
        };

        private static readonly Dictionary<EconomyType, string> _nameKeyForEconomy = new Dictionary<EconomyType, string>
        {
            {EconomyType.training_cards, "economy_training_cards"},
            {EconomyType.tokens, "economy_tokens"},
            {EconomyType.coins, "economy_coins"},
            {EconomyType.resting_tokens, "economy_resting_tokens"},
            {EconomyType.healing_tokens, "economy_healing_tokens"}
        };

        private static readonly Dictionary<EconomyType, string> _headerKeyForEconomy = new Dictionary<EconomyType, string>
        {
            {EconomyType.training_cards, "card_purchase_title"},
            {EconomyType.coins, "cash_purchase_title"},
            {EconomyType.tokens, "token_purchase_title"},
            {EconomyType.resting_tokens, "condition_purchase_title"},
            {EconomyType.healing_tokens ,"medpack_purchase_title"}
        };

        private static readonly Dictionary<EconomyType, string> _purchaseKeyForEconomy = new Dictionary<EconomyType, string>
        {
            {EconomyType.training_cards, "card_purchase_success"},
            {EconomyType.coins, "cash_purchase_success"},
            {EconomyType.tokens, "token_purchase_success"},
            {EconomyType.resting_tokens, "condition_purchase_success"},
            {EconomyType.healing_tokens, "injury_purchase_success"}
        };

        /// <summary>
        /// NONE shares the striker key here and in the full-name table, so both tables give the
        /// same text for NONE and STR.
        /// </summary>
        private static readonly Dictionary<PlayerTypes, string> _localizationKeyForShortenedType = new Dictionary<PlayerTypes, string>
        {
            {PlayerTypes.NONE, "pos_str"},
            {PlayerTypes.GK, "pos_gk"},
            {PlayerTypes.STR, "pos_str"},
            {PlayerTypes.LW, "pos_lw"},
            {PlayerTypes.RW, "pos_rw"},
            {PlayerTypes.RB, "pos_rb"},
            {PlayerTypes.LB, "pos_lb"},
            {PlayerTypes.AMC, "pos_amc"},
            {PlayerTypes.MC, "pos_mc"},
            {PlayerTypes.DMC, "pos_dmc"},
            {PlayerTypes.CB, "pos_cb"},
            {PlayerTypes.ALL, "pos_all"}
        };

        /// <summary>
        /// ALL has no entry in this table, so only the shortened form can be requested for it.
        /// </summary>
        private static readonly Dictionary<PlayerTypes, string> _LocalizationKeyForCompleteType = new Dictionary<PlayerTypes, string>
        {
            {PlayerTypes.NONE, "pos_full_STR"},
            {PlayerTypes.GK, "pos_full_GK"},
            {PlayerTypes.STR, "pos_full_STR"},
            {PlayerTypes.LW, "pos_full_LW"},
            {PlayerTypes.RW, "pos_full_RW"},
            {PlayerTypes.RB, "pos_full_RB"},
            {PlayerTypes.LB, "pos_full_LB"},
            {PlayerTypes.AMC, "pos_full_AMC"},
            {PlayerTypes.MC, "pos_full_MC"},
            {PlayerTypes.DMC, "pos_full_DMC"},
            {PlayerTypes.CB, "pos_full_CB"}
        };

        private static readonly Dictionary<ViewType, string> _headerKeyForViewType = new Dictionary<ViewType, string>()
        {
            {ViewType.club_management, "club_management_header"},
            {ViewType.competitions, "nav_competitions"},
            {ViewType.card_training, "player_training_header"},
            {ViewType.team_drills, "teamdrill_header"},
            {ViewType.transfer_market, "transfer_market_title"},
            {ViewType.squad_and_tactics, "squad_header"},
            {ViewType.matches, "matches_header"},
            {ViewType.dashboard, "dashboard_header"}
        };

        private static readonly Dictionary<DrillType, string> _keyForDrillType = new Dictionary<DrillType, string>()
        {
            {DrillType.center, "teamdrill_drilltype_midfield"},
            {DrillType.defensive, "teamdrill_drilltype_defending"},
            {DrillType.offensive, "teamdrill_drilltype_attacking"},
            {DrillType.generic, "teamdrill_drilltype_general"}
        };

        private static readonly Dictionary<DrillType, string> _keyForDrillTypeShort = new Dictionary<DrillType, string>()
        {
            {DrillType.center, "teamdrill_drilltype_midfield_short"},
            {DrillType.defensive, "teamdrill_drilltype_defending_short"},
            {DrillType.offensive, "teamdrill_drilltype_attacking_short"},
            {DrillType.generic, "teamdrill_drilltype_general_short"}
        };

        /// <summary>
        /// Keys exist only for tiers 1 to 5; any other tier, including 0 or 6, falls through to
        /// "missing_key".
        /// </summary>
        private static readonly Dictionary<int, string> _keyForLeagueTier = new Dictionary<int, string>()
        {
            {1, "league_tier_1"},
            {2, "league_tier_2"},
            {3, "league_tier_3"},
            {4, "league_tier_4"},
            {5, "league_tier_5"}
        };

        /// <summary>
        /// Returns the key, not translated text; the caller passes it to the localization service.
        /// </summary>
        public string StatLocalizationKey(StatsType statType)
        {
            return GetValueFromDictionary(_statsKeyNames, statType);
        }

        /// <summary>
        /// Unlike most lookups here, these index the tables directly, so a type missing from the
        /// chosen table throws KeyNotFoundException instead of yielding "missing_key".
        /// </summary>
        public string GetPlayerTypeName(PlayerTypes playerType, bool shortened = true)
        {
            if (shortened)
            {
                return LocalizationService.GetText(_localizationKeyForShortenedType[playerType]);
            }
            return LocalizationService.GetText(_LocalizationKeyForCompleteType[playerType]);
        }

		/// <summary>
		/// The category is inserted as-is, so category "gold" gives the key "sponsor_gold_title";
		/// no check is made that the key exists.
		/// </summary>
		public string SponsorTitleForCategory(string category)
		{
			return string.Format("sponsor_{0}_title", category);
		}

		public string SponsorDescriptionForCategory(string category)
		{
			// Uses the "_title_desc" suffix, so "gold" gives "sponsor_gold_title_desc".
			return string.Format("sponsor_{0}_title_desc", category);
		}

		/// <summary>
		/// Unlike the category methods, these take a sponsor identifier; sponsor "acme" gives
		/// "sponsor_acme", "sponsor_acme_extra" and "sponsor_acme_description".
		/// </summary>
		public string SponsorName(string sponsor)
		{
			return string.Format("sponsor_{0}", sponsor);
		}

		public string SponsorExtra(string sponsor)
		{
			return string.Format("sponsor_{0}_extra", sponsor);
		}

		public string SponsorDescription(string sponsor)
		{
			return string.Format("sponsor_{0}_description", sponsor);
		}

        public string GetShopHeaderKey(EconomyType type)
        {
            return GetValueFromDictionary(_headerKeyForEconomy, type);
        }

        public string GetPurchaseMessageKey(EconomyType type)
        {
            return GetValueFromDictionary(_purchaseKeyForEconomy, type);
        }

        public string GetEconomyNameKey(EconomyType type)
        {
            return GetValueFromDictionary(_nameKeyForEconomy, type);
        }

        public string GetHeaderKeyForViewType(ViewType type)
        {
            return GetValueFromDictionary(_headerKeyForViewType,type);
        }

        /// <summary>
        /// The default is the full drill name, while GetPlayerTypeName defaults to the short form.
        /// An unmapped drill type is sent to the service as "missing_key", which then returns that
        /// string unchanged unless the table defines it.
        /// </summary>
        public string GetTextForDrillType(DrillType type, bool shortened = false)
        {
            if (shortened)
            {
                return LocalizationService.GetText(GetValueFromDictionary(_keyForDrillTypeShort, type));
            }
            return LocalizationService.GetText(GetValueFromDictionary(_keyForDrillType, type));
        }

        /// <summary>
        /// Despite returning a string for display, this yields the tier key, e.g. 3 gives
        /// "league_tier_3", not its translation.
        /// </summary>
        public string GetTextForLeagueTier(int leagueTier)
        {
            return GetValueFromDictionary(_keyForLeagueTier, leagueTier);
        }

        /// <summary>
        /// Shared fallback lookup for all the enum and int tables; TryGetValue avoids an exception
        /// on a missing key and the fixed placeholder is returned instead.
        /// </summary>
        private static string GetValueFromDictionary<T>(IDictionary<T, string> source, T key)
        {
            string value;
            if (!source.TryGetValue(key, out value))
            {
                value = "missing_key";
            }

            return value;
        }
    }
}
