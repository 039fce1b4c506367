/*
 * Serialises the user's game state into one JSON string with LitJson. The root holds the user
 * name, the user id, a league level of 0, a gamestate object, the current server time as Unix time
 * and the kit customization ids. The gamestate object nests economy (currencies plus training
 * cards), team (tactic, drill timeout, players keyed by ID and formation) and the premium scouting
 * market. Market players are built by the same per-player method as squad players, with cost and
 * hired fields added. Every value is read from the injected models at call time, and nothing is
 * kept between calls.
 */
using LitJson;
using Alsanor.RoadToGlory.Manager;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.LocalStorage
{
	public class GamestateJsonWriter : IGamestateJsonWriter
	{
		[Inject]
		public IEconomyModel economyModel { get; set; }

        [Inject]
        public IUserTeam UserTeam { get; set; }

		[Inject]
		public ITacticsModel tacticModel { get; set; }

		[Inject]
		public IUserController userController { get; set; }

		[Inject]
		public IMerchandiseManager merchandiseManager { get; set; }

		[Inject]
		public ITimeUtil timeUtil { get; set; }

		[Inject]
		public ICardModel cardModel { get; set; }

		[Inject]
		public ITrainingManager trainingManager { get; set; }

		[Inject]
		public IUserCustomizationData UserCustomizationData { get; set; }

		[Inject]
		public IPremiumTransferMarket PremiumTransferMarket { get; set; }

		/// <summary>
		/// The tree is built top-down and serialised only once, at the end. Each DateTime field
		/// passes through ConvertDateTimeToUnixTime, so all times in the output share one numeric
		/// form.
		/// </summary>
		public string CreateJsonFormattedGamestate()
		{
			var root = new JsonData ();
			root ["team_name"] = userController.userName;
			root ["user_id"] = userController.userID;
			root ["league_level"] = 0;
			root ["gamestate"] = CreateGamestate ();
			root ["server_time"] = timeUtil.ConvertDateTimeToUnixTime(timeUtil.CurrentTime);
			root ["customization"] = CreateKitCustomizations ();

			return root.ToJson ();
		}

        JsonData CreateGamestate()
        {
            var gamestateJson = new JsonData ();
            gamestateJson ["economy"] = CreateEconomy ();
            gamestateJson ["team"] = CreateTeam ();
            gamestateJson ["premium_scouts"] = CreatePremiumMarket();

            return gamestateJson;
        }

		JsonData CreateKitCustomizations()
		{
			var kitCustomization = new JsonData();
			kitCustomization ["emblem"] = UserCustomizationData.EmblemId;
            kitCustomization ["home_jersey"] = UserCustomizationData.HomeJerseyId;
            kitCustomization ["away_jersey"] = UserCustomizationData.AwayJerseyId;

            return kitCustomization;
		}

		JsonData CreateEconomy()
		{
			var economyJson = new JsonData ();
			economyJson ["training_cards"] = CreateCards ();
			economyJson ["tokens"] = economyModel.token;
            economyJson["resting_tokens"] = economyModel.restingTokens;
            economyJson["healing_tokens"] = economyModel.healingTokens;
			economyJson ["coins"] = economyModel.coins;
			economyJson ["last_ticket_sales_collect"] = timeUtil.ConvertDateTimeToUnixTime(merchandiseManager.lastMerchandiseSale);

			return economyJson;
		}

		JsonData CreateCards()
		{
			var cardsJson = new JsonData ();

			var availableCardSets = cardModel.GetAvailableSets();
			// With no sets, the node is replaced by a parsed empty object, so "training_cards" is
			// written as {}. Otherwise each set's type name becomes a key holding its amount. If
			// two sets have the same type name, the later amount overwrites the earlier one.
			if (availableCardSets.Count == 0) {
				cardsJson = JsonMapper.ToObject ("{}");
			} else
			{
				foreach (var cardSet in availableCardSets)
				{
					cardsJson[cardSet.Type.ToString()] = cardSet.Amount;
				}
			}

			return cardsJson;
		}

		JsonData CreateTeam()
		{
			var teamJson = new JsonData ();
			teamJson ["tactic"] = tacticModel.SelectedTacticsType.ToString();
			teamJson ["drill_timeout"] = timeUtil.ConvertDateTimeToUnixTime(trainingManager.NextDrillAt);

			teamJson ["players"] = CreatePlayers ();
			teamJson ["formation"] = CreateFormation ();

			return teamJson;
		}

		JsonData CreateFormation()
		{
			var formationJson = new JsonData ();
		    foreach (var entry in UserTeam.Formation)
		    {
		        // Each formation slot is written as "x,y" text under its key. For example, a slot
		        // at (2, 3) becomes "2,3".
		        formationJson[entry.Key] = string.Format("{0},{1}", entry.Value.x, entry.Value.y);
		    }

		    return formationJson;
		}

		JsonData CreatePlayers()
        {
			JsonData players = new JsonData ();

            // If the team, its player list or any single player is null, a warning is logged and
            // null is returned. The warning shows the formation in readable form, or "-" when the
            // team or formation is null. The "players" field is then null, while the rest of the
            // team object is still written.
            if (UserTeam == null || UserTeam.Players == null ||
                System.Linq.Enumerable.Any(UserTeam.Players, x => x == null))
			{
                UnityEngine.Debug.LogWarning(string.Format("Failed creating players, UserTeam: {0}, UserTeam.Players: {1}", UserTeam,
                    UserTeam == null || UserTeam.Formation == null ? "-" : UserTeam.Formation.ToReadableString()));
				return null;
			}

            foreach (TeamPlayerData playerData in UserTeam.Players)
			{
                // Players are keyed by their ID, so a repeated ID keeps only the player written
                // last.
                players[playerData.ID] = CreatePlayer(playerData);
			}

			return players;
		}

		JsonData CreatePlayer(TeamPlayerData playerData)
		{
			var jPlayer = new JsonData ();

			jPlayer ["training_timeout"] = timeUtil.ConvertDateTimeToUnixTime(playerData.nextCardTraining);

            jPlayer["tackling"] = playerData.tackling.xp;
            jPlayer["special_xp"] = playerData.specialAbility.currentXP;
            jPlayer["scoring"] = playerData.scoring.xp;
            jPlayer["required_xp"] = playerData.specialAbility.requiredXP;
            jPlayer["position"] = playerData.position.ToString();
            jPlayer["passing"] = playerData.passing.xp;
            jPlayer["number"] = playerData.number;
            jPlayer["level"] = playerData.rawLevel;
            jPlayer["last_name"] = playerData.lastName;
            jPlayer["intercepting"] = playerData.intercepting.xp;
            jPlayer["injured"] = playerData.injured;
            jPlayer["injury_timestamp"] = playerData.injuryTimestamp;
			jPlayer ["first_name"] = playerData.firstName;
			jPlayer ["country"] = playerData.country;
            jPlayer["control"] = playerData.control.xp;
            jPlayer["condition"] = playerData.condition;
            jPlayer["blocking"] = playerData.blocking.xp;
            jPlayer["age"] = playerData.ageData.age;
            // A special ability without a type is written as an empty string, not as null.
            jPlayer["ability"] = playerData.specialAbility.type != null ? playerData.specialAbility.type.ToString() : string.Empty;
            // This calls the one-argument overload below, which yields an empty JSON array.
            jPlayer["cards"] = CreateCards(playerData);

		    return jPlayer;
		}

        JsonData CreatePremiumMarket()
        {
            var market = new JsonData();
            market ["players"] = CreatePremiumPlayers();
            // The market's expiry date is written as the time of the next round.
            market ["next_round_at"] = timeUtil.ConvertDateTimeToUnixTime(PremiumTransferMarket.GetExpiryDate());

            return market;
        }

        JsonData CreatePremiumPlayers()
        {
            var players = new JsonData();
            foreach (PremiumTransferMarketPlayer marketPlayer in PremiumTransferMarket.Players)
            {
                players[marketPlayer.PlayerData.ID] = CreatePremiumPlayer(marketPlayer);
            }

            return players;
        }

        JsonData CreatePremiumPlayer(PremiumTransferMarketPlayer transferMarketPlayer)
        {
            // Starts from the same object a squad player gets and adds two fields. The hired field
            // is true only when the status is Bought.
            JsonData premiumPlayer = CreatePlayer(transferMarketPlayer.PlayerData);
            premiumPlayer["player_cost"] = transferMarketPlayer.PriceInTokens;
            premiumPlayer["hired"] = transferMarketPlayer.Status == PremiumStatus.Bought;

            return premiumPlayer;
        }

        JsonData CreateCards(TeamPlayerData player)
        {
            var cards = new JsonData();
            // Setting the type explicitly makes the empty node serialise as [].
            cards.SetJsonType(JsonType.Array);
            return cards;
        }
    }
}
