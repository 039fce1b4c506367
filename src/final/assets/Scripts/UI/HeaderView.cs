/*
 * Holds the header bar's references: the current view's title label and icon, labels for coins,
 * tokens, condition, injury and cards, and a button for each of those five. HeaderMediator fills
 * these fields and wires them. The Header attributes group them in the Inspector.
 */
using UnityEngine;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.View;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    public class HeaderView : MediatorView
    {
        //Labels
        [Header("Labels")] public TextMeshProUGUI CurrentViewHeaderLabel;

        /// <summary>
        /// Receives the humanized coin balance.
        /// </summary>
        public TextMeshProUGUI CoinsLabel;

        public TextMeshProUGUI TokensLabel;

        /// <summary>
        /// Shows the resting token balance.
        /// </summary>
        public TextMeshProUGUI ConditionLabel;

        /// <summary>
        /// Shows the healing token balance.
        /// </summary>
        public TextMeshProUGUI InjuryLabel;

        /// <summary>
        /// Shows owned cards plus cards waiting to be uncovered.
        /// </summary>
        public TextMeshProUGUI CardsLabel;

        //Buttons
        [Header("Buttons")] public Button CoinsButton;

        public Button TokensButton;

        /// <summary>
        /// Opens the shop on resting tokens.
        /// </summary>
        public Button ConditionButton;

        /// <summary>
        /// Opens the shop on healing tokens.
        /// </summary>
        public Button InjuryButton;

        /// <summary>
        /// Opens the shop on training cards.
        /// </summary>
        public Button CardsButton;

        //Icons
        [Header("Images")] public Image CurrentViewIcon;

        #region Unity Lifecycle

        public void OnValidate()
        {
        }

        #endregion Unity Lifecycle
    }
}
