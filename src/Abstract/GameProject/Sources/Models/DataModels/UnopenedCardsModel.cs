/*
 * Tracks two lists of cards. The pending cards to reveal are kept in memory and replaced as a
 * whole by SetCardsToUncover. The cards already revealed are persisted through the base class
 * under UNCOVERED_CARDS. Revealing a card appends it to the persisted list and saves, and Clear
 * empties that list and saves.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Models {

    public class UnopenedCard {
        public CardType Type { get; set; }
        public CardType BaseType { get; set; }
        public CardRarity CardRarity { get; set; }
    }

    public class UnopenedCardsModel : AbstractSimpleDataModel<List<UnopenedCard>>, IUnopenedCardsModel {

        [Inject]
        public ICardUtil CardUtil { get; set; }

        public Action OnAddedCardsToUncover { get; set; }

        private List<UnopenedCard> _cardsToUncover = new List<UnopenedCard>();

        public List<UnopenedCard> CardsToUncover {
            get { return _cardsToUncover; }
        }

        public List<UnopenedCard> UncoveredCards {
            get { return _data; }
        }

        protected override string StorageKey {
            get {
                return "UNCOVERED_CARDS";
            }
        }

        /// <summary>
        /// Replaces any previous pending list, derives the base type and rarity for each card type,
        /// then notifies listeners.
        /// </summary>
        public void SetCardsToUncover(List<CardType> cardTypes) {
            _cardsToUncover =  new List<UnopenedCard>();
            foreach (var cardType in cardTypes) {
                _cardsToUncover.Add(new UnopenedCard {
                    Type = cardType,
                    BaseType = CardUtil.GetBaseType(cardType),
                    CardRarity = CardUtil.GetSpecialType(cardType)
                });
            }
            if (OnAddedCardsToUncover!= null) {
                OnAddedCardsToUncover();
            }
        }

        public void UncoveredCard (UnopenedCard unopenedCard) {
            // The card is not removed from CardsToUncover here; the saved list grows by one with
            // each call.
            _data.Add(unopenedCard);
            Save();
        }

        public void Clear () {
            _data.Clear();
            Save();
        }
    }
}
