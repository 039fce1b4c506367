/*
 * Holds cards still to uncover and cards already uncovered. The first list is set from a list of
 * CardType, and a callback reports cards added to uncover.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.Models
{
    public interface IUnopenedCardsModel
    {
        Action OnAddedCardsToUncover { get; set; }

        List<UnopenedCard> CardsToUncover { get; }
        List<UnopenedCard> UncoveredCards { get; }

        void SetCardsToUncover(List<CardType> cardTypes);
        void UncoveredCard(UnopenedCard unopenedCard);
        void Clear();
    }
}
