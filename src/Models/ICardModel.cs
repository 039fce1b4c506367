/*
 * Card inventory by CardType. Counts can be added, overwritten or summed, cards are grouped into
 * sets, each type maps to a stat XP gain config, and OnCardsChanged reports updates.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Models {
    public interface ICardModel {
        event Action OnCardsChanged;

        void AddCardOfType(CardType type, int amount);
        void SetCardOfType(CardType type, int amount);
        /// <summary>
        /// Because of params, callers can pass any number of type-and-amount pairs, including none.
        /// </summary>
        void SetCardsOfType(params KeyValuePair<CardType, int>[] cards);
        List<CardSet> GetAvailableSets();
        CardSet GetSetOfType(CardType type);
        int AmountOfType(CardType type);
        int AmountOfAllCards();

        StatXpGain GetXpForCardType(CardType type);
        void AddTrainConfigForCard(StatXpGain config, CardType type);

        void AddRewards(RewardsVO rewards);
    }
}
