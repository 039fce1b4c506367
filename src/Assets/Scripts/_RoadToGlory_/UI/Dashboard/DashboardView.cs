/*
 * Holds the inspector-assigned references for the dashboard's panels: logo, competitions,
 * division, form, next match, merchandise, inbox and sponsor. The mediator writes these fields
 * directly. Two helper methods apply the sponsor collectables and the visibility of the elements
 * hidden during FTUE.
 */
using Alsanor.RoadToGlory.Mediators;
using UnityEngine.UI;
using TMPro;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI.Dashboard
{
    public class DashboardView : MediatorView
    {
        public Image bigLogo;

        [Header("Leagues")]
        public TextMeshProUGUI leagueLabel;
        public TextMeshProUGUI nationalCupLabel;
        public TextMeshProUGUI championsCupLabel;
        public TextMeshProUGUI leagueHeader;
        public TextMeshProUGUI nationalCupHeader;
        public TextMeshProUGUI championsCupHeader;
        public Image leagueIcon;
        public Image nationalCupIcon;
        public Image championsCupIcon;

        [Header("Division")]
        public RectTransform LeagueContainer;
        public TextMeshProUGUI LeagueTierLabel;
        public TextMeshProUGUI LeagueTierNumberLabel;

        [Header("Form")]
        public RectTransform FormContainer;
        /// <summary>
        /// The length of this array sets how many past matches the mediator fetches for the form
        /// row. Icons beyond the number of matches found are hidden.
        /// </summary>
        public Image[] formIconList;
        public TextMeshProUGUI formHeader;

        [Header("Next Match")]
        public MatchListTableCell matchBox;

        [Header("Merchandise")]
        public RectTransform merchandiseContainer;
        public TextMeshProUGUI collectedCash;
        public RectTransform collectedCashTransform;
        public TextMeshProUGUI collectedButtonLabel;
        public Button collectedButton;
        public TextMeshProUGUI merchandiseHeader;
        public Image MerchandiseImage;
        public TextMeshProUGUI MerchandiseFeatureLockLabel;

        [Header("Inbox")]
        public TextMeshProUGUI newMessages;
        public Button checkInboxButton;
        public TextMeshProUGUI inboxHeader;
        public TextMeshProUGUI inboxButtonLabel;

        [Header("sponsor")]
        public RectTransform sponsorContainer;
        public TextMeshProUGUI sponsorHeader;
        public Button collectSponsorButton;
        public TextMeshProUGUI collectSponsorButtonLabel;
        public TextMeshProUGUI collectableTokens;
        public TextMeshProUGUI collectableCoins;
        public RectTransform collectableTokensTransform;
        public RectTransform collectableCoinsTransform;
        public TextMeshProUGUI SponsorFeatureLockLabel;
        public Image SponsorshipImage;

        public void OnValidate()
        {
        }

        /// <summary>
        /// Each currency row is shown only when its amount is positive, and its text is always set,
        /// even when it is zero. Example: 0 tokens and 3 coins hides the token row and shows the
        /// coin row with "3".
        /// </summary>
        public void UpdateCollectables(int token, int coins)
        {
            bool hasToken = token > 0;
            bool hasCoins = coins > 0;
            collectableTokens.text = token.ToString();
            collectableTokensTransform.gameObject.SetActive(hasToken);
            collectableCoins.text = coins.ToString();
            collectableCoinsTransform.gameObject.SetActive(hasCoins);

            // Equivalent to hasToken or hasCoins. The button is interactable when at least one
            // currency can be collected.
            collectSponsorButton.interactable = hasToken ? true : hasCoins;
        }

        /// <summary>
        /// Passing true shows the league tier and form containers, and false hides both.
        /// </summary>
        public void UpdateNonFTUEElementVisibility(bool isFTUEFinished)
        {
            LeagueContainer.gameObject.SetActive(isFTUEFinished);
            FormContainer.gameObject.SetActive(isFTUEFinished);
        }
    }
}
