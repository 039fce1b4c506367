/*
 * Converts a rewards JSON object into a RewardsVO. Each currency, the training cards and the bonus
 * are copied only when their key is present, so absent entries keep the RewardsVO defaults.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser
{
	public class RewardsParser : IRewardsParser
	{
		public RewardsParser ()
		{
		}

		public RewardsVO Parse (JsonData jsonData)
		{
			var rewards = new RewardsVO ();
			var data = jsonData.AsDictionary;

			if (data.ContainsKey ("coins")) {
				rewards.Coins = jsonData.ParseInt32 ("coins");
			}
			if (data.ContainsKey ("tokens")) {
				rewards.Tokens = jsonData.ParseInt32 ("tokens");
			}
			if (data.ContainsKey ("resting_tokens")) {
				rewards.RestingTokens = jsonData.ParseInt32 ("resting_tokens");
			}
			if (data.ContainsKey ("healing_tokens")) {
				rewards.HealingTokens = jsonData.ParseInt32 ("healing_tokens");
			}

			if (data.ContainsKey ("training_cards")) {
				rewards.Cards = ParseCards (jsonData ["training_cards"]);
			}

			if (data.ContainsKey ("bonus")) {
				rewards.BonusReward = ParseBonusReward (jsonData ["bonus"]);
			}

			return rewards;
		}

		/// <summary>
		/// The bonus type is parsed by name into EconomyType and paired with its amount.
		/// </summary>
		static BonusReward ParseBonusReward (JsonData jsonData)
		{
			var bonusReward = new BonusReward ();
			bonusReward.Type = jsonData.ParseEnum<EconomyType> ("type");
			bonusReward.Amount = jsonData.ParseInt32 ("amount");
			return bonusReward;
		}

		/// <summary>
		/// Training cards arrive either as an array of CardType names or as a bare count; a count
		/// of 3 yields None, None, None, and any other JSON kind yields an empty list.
		/// </summary>
		static List<CardType> ParseCards (JsonData jsonData)
		{
			var cards = new List<CardType> ();
			if (jsonData.IsArray) {
				foreach (var card in jsonData.AsArray) {
					// Enum.Parse throws for a name that is not a CardType member.
					var cardIndex = (CardType)Enum.Parse (typeof(CardType), card.ToString ());
					cards.Add (cardIndex);
				}

			} else if (jsonData.IsInt) {
				var cardAmount = Convert.ToInt32 (jsonData.ToString ());
				for (var i = 0; i < cardAmount; i++) {
					cards.Add (CardType.None);
				}
			}
			return cards;
		}
	}
}
