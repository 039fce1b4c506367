/*
 * Holds the scene references for the transfer compare popup. There is one home label and one
 * transfer label for each of six skills, which the mediator fills and colours in pairs, plus the
 * snap-scrolled player list, the fixed transfer player cell and the toggle group.
 */
using Alsanor.RoadToGlory.Popup;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class TransferCompareView : PopupView
    {
        public TextMeshProUGUI header;
        /// <summary>
        /// home stats
        /// </summary>
        public TextMeshProUGUI teamNameLabel;
        public TextMeshProUGUI shootingHome;
        public TextMeshProUGUI passingHome;
        public TextMeshProUGUI ballControlHome;
        public TextMeshProUGUI blockingHome;
        public TextMeshProUGUI interceptHome;
        public TextMeshProUGUI tacklingHome;
        /// <summary>
        /// transfer stats
        /// </summary>
        public TextMeshProUGUI shootingTransfer;
        public TextMeshProUGUI passingTransfer;
        public TextMeshProUGUI ballControlTransfer;
        public TextMeshProUGUI blockingTransfer;
        public TextMeshProUGUI interceptTransfer;
        public TextMeshProUGUI tacklingTransfer;

        /// <summary>
        /// The content of playerList receives the pooled jersey cells, and playerScrollSnap reports
        /// which cell is being snapped to.
        /// </summary>
        public ScrollRect playerList;
        public HorizontalScrollSnap playerScrollSnap;
        public PlayerJerseyCell transferPlayer;
        public HorizontalLayoutGroup toggleLayoutGroup;
        public TwoStateToggleGroup toggleGroup;

        /// <summary>
        /// Sets only the icon on the fixed transfer cell and leaves its other fields unchanged.
        /// </summary>
        public void UpdateTransferPlayerWithSpecialAbilityIcon(Sprite icon)
        {
            transferPlayer.SetSpecialAbilityIcon(icon);
        }
    }
}
