/*
 * Holds the inspector references for the transfer-detail popup, plus helpers the mediator calls:
 * scrolling the bidder list to its top and switching which of six status icons is visible.
 * UpdateStatusImage maps a status key to one of four icon choices through a lazily built static
 * table. Every key the mediator produces is in that table, so each refresh leaves exactly one icon
 * active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.UI.Transfer.BiddingDetails;

namespace Alsanor.RoadToGlory.UI
{
    public class TransferDetailView : MediatorView
    {
        [Header("Buttons")]
        public Button closeButton;
        public TextMeshProUGUI closeButtonLabel;
        public Button compareButton;
        public TextMeshProUGUI compareButtonLabel;
        public AuctionButton AuctionButton;

        [Header("Header")]
        public TextMeshProUGUI headerPlayerName;
        public TextMeshProUGUI headerPosition;
        public Image headerPositionIcon;
        public TextMeshProUGUI headerAge;


        [Header("Details")]
        public PlayerStatsElement statsElement;
        public TextMeshProUGUI mainPlayerName;
        public RatingQualityView mainStarRating;
        public TextMeshProUGUI mainPositionLongName;
        public Image mainPositionIcon;

        [Header("Bidding")]
        public TextMeshProUGUI WaitingForAuctionStartText;
        public RectTransform WaitingForAuctionStartContainer;
        public RectTransform NextOfferContainer;
        public RectTransform BiddingListContainer;
        public RectTransform BiddingArea;
        public TextMeshProUGUI currentRoundLabel;
        public TextMeshProUGUI timeRemaining;

        public TextMeshProUGUI BiddingStatusHeaderLabel;

        public Image NotEnteredIcon;
        public Image LosingStatusIcon;
        public Image LeaderStatusIcon;
        public Image QualifiedStatusIcon;
        public Image WonStatusIcon;
        public Image LostStatusIcon;
        

        public TextMeshProUGUI nextOfferLabel;
        public TextMeshProUGUI nextOfferCostLabel;

        /// <summary>
        /// Parent of the bidder cells; the mediator reparents pooled cells here and later returns
        /// all of its children to the pool.
        /// </summary>
        public VerticalLayoutGroup Bidders;
        public ScrollRect BiddersScrollRect;
        public Button InfoButton;

        public Animator RoundStartOverlayAnimator;
        public TextMeshProUGUI PreparingRoundText;

        public GameObject BiddingStatusHeader;
        public GameObject BiddingHistory;

        public void NavigateToTopBidderInHistory()
        {
            // In a ScrollRect, a vertical normalized position of 1 is the top of the content.
            BiddersScrollRect.verticalNormalizedPosition = 1f;
        }

        public void ShowNotEnteredImage()
        {
            // Each Show method first hides all six icons, so only one is active after the call.
            HideStatusImages();
            NotEnteredIcon.gameObject.SetActive(true);
        }
        public void ShowWonImage()
        {
            HideStatusImages();
            WonStatusIcon.gameObject.SetActive(true);
        }

        public void ShowLostImage()
        {
            HideStatusImages();
            LostStatusIcon.gameObject.SetActive(true);
        }
        public void ShowLosingImage()
        {
            HideStatusImages();
            LosingStatusIcon.gameObject.SetActive(true);
        }

        public void ShowQualifiedImage()
        {
            HideStatusImages();
            QualifiedStatusIcon.gameObject.SetActive(true);
        }

        public void ShowLeadingImage()
        {
            HideStatusImages();
            LeaderStatusIcon.gameObject.SetActive(true);
        }

        private void HideStatusImages()
        {
            WonStatusIcon.gameObject.SetActive(false);
            LostStatusIcon.gameObject.SetActive(false);
            NotEnteredIcon.gameObject.SetActive(false);
            LosingStatusIcon.gameObject.SetActive(false);
            QualifiedStatusIcon.gameObject.SetActive(false);
            LeaderStatusIcon.gameObject.SetActive(false);
        }

        /// <summary>
        /// Static, so it is built once and shared by every view instance; it stays null until the
        /// first UpdateStatusImage call.
        /// </summary>
        private static Dictionary<string, int> lookup = null;
        public void UpdateStatusImage(string statusKey)
        {
            // A null key leaves the current icon as it is.
            if (statusKey == null)
                return;

            // Codes are 0 leading, 1 qualified, 2 lost and 3 won. The not-qualified and
            // pay-to-enter keys also map to 2, so they show the lost icon; no key selects the
            // not-entered or losing icon.
            if (lookup == null)
                lookup = new Dictionary<string, int>
                {
                    {"transfer_market_initial_round_qualified", 0},
                    {"transfer_market_leading", 0},
                    {"transfer_market_leading_multiple_bidders", 0},
                    {"transfer_market_qualified", 1},
                    {"transfer_market_pay_to_enter", 2},
                    {"transfer_market_status_not_qualified", 2},
                    {"transfer_market_lost", 2},
                    {"transfer_market_lost_reclaim", 2},
                    {"transfer_market_won", 3}
                };

            int function = 0;
            // A key missing from the table leaves the icons unchanged. For example,
            // transfer_market_won yields 3 and shows only the won icon.
            if (lookup.TryGetValue(statusKey, out function))
            {
                switch (function)
                {
                    case 0: ShowLeadingImage();
                        return;
                    case 1: ShowQualifiedImage();
                        return;
                    case 2: ShowLostImage();
                        return;
                    case 3: ShowWonImage();
                        return;
                }
            }

        }
    }
}
