/*
 * Copies the economy section of a game state into the injected economy, merchandise, card and
 * unopened-card models. Parse does nothing without an "economy" key. Otherwise token counts and
 * coins go to the economy model, and the last ticket sales collect time, given as Unix time, goes
 * to the merchandise manager. The optional training_cards section replaces the card counts, and
 * purchases.training_cards replaces the cards still to uncover.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Manager;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Parser
{
	public class EconomyParser : IEconomyParser
	{
        public EconomyParser()
		{

		}
		
		[Inject]
		public ICardModel CardModel {get;set;}
		
		[Inject]
		public IEconomyModel EconomyModel {get;set;}
		
		[Inject]
		public IUnopenedCardsModel UnopenedCardsModel {get;set;}
		
		[Inject]
		public IMerchandiseManager MerchandiseManager {get;set;}
		
		[Inject]
		public ITimeUtil TimeUtil {get;set;}

		public void Parse (LitJson.JsonData gameState)
		{
			if(gameState.AsDictionary.ContainsKey("economy")){
				ParseEconomy( gameState["economy"]);
			}
		}

		private void ParseEconomy( LitJson.JsonData economy)
		{
			EconomyModel.restingTokens = economy.ParseInt32( "resting_tokens");
			EconomyModel.healingTokens = economy.ParseInt32( "healing_tokens");
			EconomyModel.token  = economy.ParseInt32 ("tokens");
			EconomyModel.coins = economy.ParseInt32 ("coins");

			// The Unix timestamp is converted through TimeUtil before it is stored.
			var lastCollect = economy.ParseDouble( "last_ticket_sales_collect");
			MerchandiseManager.lastMerchandiseSale = TimeUtil.ConvertUnixTimeToDateTime( lastCollect);

			if(economy.AsDictionary.ContainsKey("training_cards")){
				ParseCards( economy.AsDictionary["training_cards"]);
			}

			if(economy.AsDictionary.ContainsKey("purchases")){
				ParsePurchases( economy.AsDictionary["purchases"]);
			}
		}

		private void ParsePurchases (LitJson.JsonData purchases)
		{
			if(purchases.AsDictionary.ContainsKey("training_cards")){
				ParseUnopenedCards( purchases.AsDictionary["training_cards"]);
			}
		}

		/// <summary>
		/// Each array entry's string form is parsed by Enum.Parse as a CardType name, and the whole
		/// list is handed to the model in one call after the loop.
		/// </summary>
		private void ParseUnopenedCards (LitJson.JsonData cards)
		{
			var unopenedCards = new List<CardType>();
			foreach( var card in cards.AsArray) {
				var cardType = (CardType) Enum.Parse( typeof(CardType), card.ToString());
				unopenedCards.Add( cardType);
			}
			UnopenedCardsModel.SetCardsToUncover( unopenedCards);
		}


		/// <summary>
		/// Each key is parsed as a CardType name and each value's text as an integer with
		/// Convert.ToInt32, and all pairs are passed to the card model in one SetCardsOfType call.
		/// </summary>
		private void ParseCards(LitJson.JsonData cards)
		{
			var cardList = new List<KeyValuePair<CardType, int>>();
			foreach (var item in cards.AsDictionary)
			{
				var type = (CardType)Enum.Parse(typeof(CardType), item.Key);
				var amount = Convert.ToInt32( item.Value.ToString());
				cardList.Add( new KeyValuePair<CardType, int>( type, amount));

			}

			CardModel.SetCardsOfType(cardList.ToArray());
		}


	}
}
