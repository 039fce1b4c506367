/*
 * Holds the UI references of one match list row and the MatchSchedule it shows. The renderer fills
 * the fields, and a press on the middle button raises the cell's OnCellClick with the cell itself,
 * which the mediator uses to open the match.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI.Matches.MatchList;

namespace Alsanor.RoadToGlory.UI
{
    public class MatchListTableCell : TableViewCell
    {
        /// <summary>
        /// Sprite names the renderer looks up for the footer icons; the medium and high names serve
        /// both tackling and tempo.
        /// </summary>
        public const string INDICATOR_TACKLING_LOW = "icon_tackling_soft";
        public const string INDICATOR_TEMPO_LOW = "icon_tempo_low";
        public const string INDICATOR_MED = "icon_tempo_medium";
        public const string INDICATOR_HIGH = "icon_tempo_high";

        [Header("Header")]
        public TextMeshProUGUI time;
        public TextMeshProUGUI league;
        public RectTransform HeaderContainer;
        
        [Header("State")]
        public MatchStateIndicator MatchStateIndicator;
        public Button middleButton;

        [Header("Teams")]
        public Image awayTeamIcon;
        public TextMeshProUGUI awayTeamName;
        public Image homeTeamIcon;
        public TextMeshProUGUI homeTeamName;
        
        [Header("Footer")]
        public RectTransform FooterContainer;
        public TextMeshProUGUI marking;
        public TextMeshProUGUI tackling;
        public TextMeshProUGUI teamTempo;
        public Image tempoIcon;
        public Image tackleIcon;
        
        public MatchSchedule MatchSchedule;

        [Header("Next Match")]
        public RectTransform nextMatchHeader;

        public string MatchID {
            // Returns an empty string while no schedule is set, so lookups by MatchID work on
            // unrendered cells.
            get { return MatchSchedule == null ? string.Empty : MatchSchedule.MatchID; }
        }

        public void OnValidate()
        {
        }

        public void OnMiddleButtonClick()
        {
            // Skips raising the event when nothing is subscribed.
            if (OnCellClick != null)
            {
                OnCellClick(this);
            }
        }

        public override void Awake()
        {
            base.Awake();
            // The button is wired after base setup, so clicks are handled from the moment the
            // object wakes.
            middleButton.onClick.AddListener(OnMiddleButtonClick);
        }
        
        public void ShowFooter(bool value)
        {
            // Nothing happens when no footer container is assigned.
            if (FooterContainer != null && FooterContainer.gameObject != null)
            {
                FooterContainer.gameObject.SetActive(value);
            }
        }

        protected override bool DoAnimate {
            get { return true; }
        }
    }
}
