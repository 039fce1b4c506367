/*
 * Holds the Inspector-assigned references of the transfer market screen: squad and filter buttons,
 * the bidding and premium lists, sort toggles and their labels, a pager, and an empty-list
 * placeholder. It has no logic of its own; the code that drives the screen reads and writes these
 * fields.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
    /// <summary>
    /// View of the transfer market screen.
    /// </summary>
    public class TransferMarketView : MediatorView
    {
        /// <summary>
        /// Header attributes only add captions in the Unity Inspector and change nothing at
        /// runtime.
        /// </summary>
        [Header("market")]
        public Button squadButton;
        public Button filterButton;
        public Image filterIcon;
        public ScrollRect biddingList;

        [Header("sort buttons")]
        public SortToggleButton timeSortToggle;
        public SortToggleButton priceSortToggle;
        public SortToggleButton ageSortToggle;
        public SortToggleButton levelSortToggle;
        public SortToggleButton positionSortToggle;

        [Header("labels")]
        public TextMeshProUGUI posLabel;
        public TextMeshProUGUI levelLabel;
        public TextMeshProUGUI ageLabel;
        public TextMeshProUGUI priceLabel;
        public TextMeshProUGUI timeLabel;
        public TextMeshProUGUI biddingBoard;
        public TextMeshProUGUI premiumScouting;
        public TextMeshProUGUI showSquadButtonLabel;
        public TextMeshProUGUI filterButtonLabel;
        public TextMeshProUGUI webSocketStatus;

        [Header("premium")]
        public ScrollRect premiumList;
        public TextMeshProUGUI listRefreshLabel;

        [Header("FTUE")]
        public HorizontalPager horizontalScroll;

        [Header("Task Helper")]
        public RectTransform BlockerForTaskBanner;
        public GameObject EmptyListObject;
        public TextMeshProUGUI EmptyListText;
    }
}
