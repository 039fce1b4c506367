/*
 * Supplies one CoveredCardGridCell per card in UnopenedCardsModel.CardsToUncover, loaded from the
 * CoveredCard resource through the AssetProvider base. New cells are filled with the card's data
 * and marked covered. Refreshed cells get the data only, and returned cells are reset.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Assets;

namespace Alsanor.RoadToGlory.UI
{
    public class CardUncoveringCellProvider : AssetProvider<CoveredCardGridCell, UnopenedCard>, ICardUncoveringCellProvider
    {
        [Inject]
        public IUnopenedCardsModel UnopenedCardsModel { get; set; }

        protected override List<UnopenedCard> SourceData
        {
            get
            {
                // The cell list follows this model list, so cards added to or removed from it
                // change which cells are provided.
                return UnopenedCardsModel.CardsToUncover;
            }
        }

        protected override void OnInitializeData()
        {
        }

        protected override string ResourcePath
        {
            get
            {
                return "Training/CardTraining/CardOpening/CoveredCard";
            }
        }

        protected override void OnCreateAsset(CoveredCardGridCell asset, UnopenedCard unopenedCard)
        {
            UpdateWithData(asset, unopenedCard);
            // Only newly created cells are marked covered; a refresh keeps the cell's current
            // Covered value.
            asset.Covered = true;
        }

        protected override void OnRefreshAsset(CoveredCardGridCell asset, UnopenedCard unopenedCard)
        {
            UpdateWithData(asset, unopenedCard);
        }

        protected override void OnReturnAsset(CoveredCardGridCell asset, UnopenedCard unopenedCard)
        {
            // Reset jumps the animator straight to its UncoverCard state and clears the click
            // callback, so a reused cell carries no handler from its last use.
            asset.Reset();
        }

        private static void UpdateWithData(CoveredCardGridCell asset, UnopenedCard unopenedCard)
        {
            asset.TrainingCard.UpdateWithData(unopenedCard.Type, unopenedCard.BaseType, 1, unopenedCard.CardRarity);
            // Rarity is also stored on the cell, because Uncover picks its animator trigger from
            // it.
            asset.SetRarity(unopenedCard.CardRarity);
        }
    }
}
