/*
 * Holds the Inspector references for the card training screen of a single player. These are the
 * OK, cancel and recover buttons, a card scroll list with two selected-card slots, paired progress
 * bars and labels for six skills, the player's header details and condition bar, caption labels,
 * injury details and two layout transforms. It carries no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
    public class CardTrainingPlayerView : MediatorView
    {
        [Header("buttons")]
        public Button OkButton;
        public Button CancelButton;
        public Button RecoverPlayerButton;

        [Header("cards")] 
        public ScrollRect cardsScrollList;
        public SelectedCard firstSelectedCard;
        public SelectedCard secondSelectedCard;
        
        [Header("progress")]
        public TwinProgressBar shootingProgress;
        public TextMeshProUGUI  shootingLabel;
        public TwinProgressBar blockingProgress;
        public TextMeshProUGUI  blockingLabel;
        public TwinProgressBar  passingProgress;
        public TextMeshProUGUI  passingLabel;
        public TwinProgressBar  interceptProgress;
        public TextMeshProUGUI  interceptLabel;
        public TwinProgressBar  ballControlProgress;
        public TextMeshProUGUI  ballControlLabel;
        public TwinProgressBar  tacklingProgress;
        public TextMeshProUGUI  tacklingLabel;

        [Header("player")]
        public TwinProgressBar conditionBar;
        public Image playerPositionIcon;
        public TextMeshProUGUI playerName;
        public TextMeshProUGUI playerAge;
        public TextMeshProUGUI playerPosition;
        public Image specialAbilityIcon;
        public PlayerLevelRatingBar levelRatingBar;
        public SpecialAbilityContainer SpecialAbilityContainer;
        
        [Header("labels")]
        public TextMeshProUGUI shooting;
        public TextMeshProUGUI passing;
        public TextMeshProUGUI ballControl;
        public TextMeshProUGUI blocking;
        public TextMeshProUGUI intercept;
        public TextMeshProUGUI tackle;
        public TextMeshProUGUI condition;
        public TextMeshProUGUI specialAbility;
        
        public TextMeshProUGUI cancelButtonLabel;
        public TextMeshProUGUI okButtonLabel;
        public TextMeshProUGUI cardsLabel;

        /// <summary>
        /// Injury text, time and recover cost, together with the label of RecoverPlayerButton.
        /// </summary>
        public TextMeshProUGUI injuryDescription;
        public TextMeshProUGUI injuredTime;
        public TextMeshProUGUI recoverCost;
        public TextMeshProUGUI recoverButtonLabel;

        [Header("transforms")] 
        public RectTransform InjuryOverlayTransform;
        public RectTransform SelectedCardsTransform;
    }
}
