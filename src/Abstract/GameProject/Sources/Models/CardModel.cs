/*
 * Tracks how many cards of each CardType the player holds, plus a training XP config per type.
 * Every count change goes through SetCardOfType, which AddCardOfType, SetCardsOfType and
 * AddRewards build on; a type whose count falls to zero or below is removed rather than stored.
 * SetCardsOfType and AddRewards raise OnCardsChanged once after all their updates, while the
 * single-type methods raise nothing. CardUtil must be injected before a type is first added, since
 * it supplies the new set's base type and rarity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Models {
    public class CardModel : ICardModel {
        [Inject]
        public ICardUtil CardUtil { get; set; }

        /// <summary>
        /// Holds only types with a positive count, so its size is the number of distinct owned
        /// types.
        /// </summary>
        private Dictionary<CardType, CardSet> _cards = new Dictionary<CardType, CardSet>();

        public event Action OnCardsChanged;
        private Dictionary<CardType, StatXpGain> trainXP = new Dictionary<CardType, StatXpGain>();

        public CardModel () {
        }

        /// <summary>
        /// A negative amount subtracts: holding 3 and adding -5 sets -2, which removes the entry.
        /// </summary>
        public void AddCardOfType (CardType type, int amount) {
            int oldAmount = AmountOfType(type);
            SetCardOfType(type, oldAmount + amount);
        }

        public void SetCardsOfType (params KeyValuePair<CardType, int>[] cards) {
            foreach (var card in cards) {
                var type = card.Key;
                var amount = card.Value;
                SetCardOfType(type, amount);
            }

            DispatchCardChange();
        }

        /// <summary>
        /// An existing set is updated in place; base type and rarity are looked up only when a set
        /// is first created.
        /// </summary>
        public void SetCardOfType (CardType type, int amount) {
            if (amount <= 0) {
                if (_cards.ContainsKey(type)) {
                    _cards.Remove(type);
                }
                return;
            }

            if (_cards.ContainsKey(type)) {
                _cards[type].Amount = amount;
            } else {
                CardSet set = new CardSet(type, amount);
                set.BaseType = CardUtil.GetBaseType(type);
                set.CardRarity = CardUtil.GetSpecialType(type);

                _cards[type] = set;
            }
        }

        /// <summary>
        /// The list is new, but it holds the same CardSet objects, so changing an Amount through it
        /// changes the model without raising OnCardsChanged.
        /// </summary>
        public List<CardSet> GetAvailableSets () {
            return new List<CardSet>(_cards.Values);
        }

        public int AmountOfType (CardType type) {
            if (_cards.ContainsKey(type)) {
                return _cards[type].Amount;
            }
            return 0;
        }

        public CardSet GetSetOfType (CardType type) {
            if (_cards.ContainsKey(type)) {
                return _cards[type];
            }
            return null;
        }

        public int AmountOfAllCards() {
            int sum = 0;
            foreach (var set in _cards.Values) {
                sum += set.Amount;
            }
            return sum;
        }

        /// <summary>
        /// A type with no config gets a fresh default StatXpGain, and a warning is logged unless
        /// the type is None.
        /// </summary>
        public StatXpGain GetXpForCardType (CardType type) {
            if (trainXP.ContainsKey(type))
            {
                return trainXP[type];
            }

            if (type.Equals(CardType.None) == false) {
                Debug.LogWarning("~~ NO XP FOR CARD " + type);
            }
            return new StatXpGain();
        }

        public void AddTrainConfigForCard(StatXpGain config,CardType type)
        {
            trainXP[type] = config;
        }

        /// <summary>
        /// Each entry adds one card, so a type listed twice in rewards.Cards gains two.
        /// </summary>
        public void AddRewards (RewardsVO rewards) {
            foreach (var card in rewards.Cards) {
                AddCardOfType(card, 1);
            }

            DispatchCardChange();
        }

        private void DispatchCardChange () {
            if (OnCardsChanged != null) {
                OnCardsChanged();
            }
        }
    }

    public class CardSet {

        public CardSet (CardType type, int amount) {
            Type = type;
            Amount = amount;
        }

        public CardType Type { get; set; }
        public CardType BaseType { get; set; }
        public int Amount { get; set; }
        public CardRarity CardRarity { get; set; }

        public override string ToString ()
        {
            return string.Format ("[CardSet: Type={0}, BaseType={1}, amount={2}, special={3}]", Type, BaseType, Amount, CardRarity);
        }
    }
}
