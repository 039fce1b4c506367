/*
 * Holds the references of the premium player detail popup, plus two helpers for the
 * special-ability area. TransferPremiumDetailMediator writes all of its texts and sprites, and
 * toggles the price containers against freeCostLabel depending on whether the buy task is active.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
    /// <summary>
    /// View of the premium transfer market player detail popup.
    /// </summary>
    public class TransferPremiumDetailView : MediatorView
    {
        [Header("header")]
        public TextMeshProUGUI playerName;
        public TextMeshProUGUI age;
        public TextMeshProUGUI headerPosition;
        public Image headerPositionIcon;
        public PlayerStatsElement statsElelemnt;

        [Header("player detail area")]
        public TextMeshProUGUI mainPlayerName;
        public RatingQualityView mainQualityIcon;
        public TextMeshProUGUI positionLongName;
        public Image positionLongNameBG;
        public Image PlayerJerseyImage;

        [Header("special ability area")]
        public RectTransform specialAbilityContainer;
        public Image specialAbilityIcon;
        public TextMeshProUGUI specialAbilityName;
        public TextMeshProUGUI specialAbilityDescription;

        [Header("buttons")]
        public Button compareButton;
        public Button hireButton;
        public Button closeButton;

        [Header("button labels")]
        public TextMeshProUGUI closeButtonLabel;
        public TextMeshProUGUI compareButtonLabel;
        public TextMeshProUGUI hireButtonLabel;
        public TextMeshProUGUI hireButtonCost;
        public TextMeshProUGUI freeCostLabel;

        /// <summary>
        /// The mediator shows PriceContainer and ButtonPriceContainer together, or hides both and
        /// shows freeCostLabel in their place.
        /// </summary>
        [Header("transforms")]
        public RectTransform PriceContainer;
        public RectTransform ButtonPriceContainer;
        public TextMeshProUGUI priceContainerCost;

        /// <summary>
        /// Used when the player has no special ability; UpdateWithSpecialAbilityIcon makes the area
        /// visible again.
        /// </summary>
        public void HideSpecialAbility()
        {
            specialAbilityContainer.gameObject.SetActive(false);
        }

        public void UpdateWithSpecialAbilityIcon(Sprite icon)
        {
            specialAbilityContainer.gameObject.SetActive(true);
            // A null icon still shows the area, but leaves whatever sprite the image already had.
            if (icon != null)
            {
                specialAbilityIcon.sprite = icon;
            }
        }
    }
}
