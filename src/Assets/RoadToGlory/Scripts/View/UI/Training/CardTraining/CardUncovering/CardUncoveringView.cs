/*
 * Holds the Inspector references that CardUncoveringMediator drives: the title and description
 * labels, the close and uncover-all buttons, and the grid and scroll rect that host the card
 * cells.
 */
using Alsanor.RoadToGlory.Mediators;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    public class CardUncoveringView : MediatorView
    {
        [Header("Labels")]
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI DescriptionHeaderLabel;
        public TextMeshProUGUI DescriptionTextLabel;

        [Header("Buttons")]
        public Button CloseButton;
        public Button UncoverAllCardsButton;

        [Header("Other")]
        public GridLayoutGroup CardsGrid;
        public BaconScrollRect CardsScrollRect;
    }
}
