/*
 * Holds the Inspector references for the pre-match setup screen. The Header groups are team
 * details, buttons, labels, and one panel each for marking an opponent, team tempo and tackling
 * style. The class declares no methods, so everything on screen is driven through these public
 * fields.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
    using TMPro;

    /// <summary>
    /// Pre match setup view.
    /// </summary>
    public class MatchSetupView : MediatorView
    {
        [Header("Main items")]
        [SerializeField] public PreMatchTopButtonBar topButtonBar;
        [SerializeField] public HorizontalScrollSnap scrollBar;
        /// <summary>
        /// Each team has a logo, a rating view and a name label, mirrored for home and away.
        /// </summary>
        [SerializeField] public Image homeLogo;
        [SerializeField] public RatingQualityView HomeTeamRating;
        [SerializeField] public Image awayLogo;
        [SerializeField] public RatingQualityView AwayTeamRating;
        [SerializeField] public TextMeshProUGUI homeName;
        [SerializeField] public TextMeshProUGUI awayName;
        [SerializeField] public TextMeshProUGUI leagueLabel;
        [SerializeField] public TextMeshProUGUI matchDateLabel;

        /// <summary>
        /// The continue and complete buttons each have a matching label field under Labels, as does
        /// the cancel button.
        /// </summary>
        [Header("Buttons")]
        [SerializeField] public Button cancelButton;

        [SerializeField] public Button continueButton;
        [SerializeField] public Button completeButton;
        [SerializeField] public Button homeProfileButton;
        [SerializeField] public Button awayProfileButton;

        [Header("Labels")]
        [SerializeField] public TextMeshProUGUI continueButtonLabel;
        [SerializeField] public TextMeshProUGUI completeButtonLabel;
        [SerializeField] public TextMeshProUGUI cancelButtonLabel;

        /// <summary>
        /// Marking panel: a team icon and field area, plus two marked-player slots.
        /// </summary>
        [Header("Mark Player view")]
        [SerializeField] public Image markTeamIcon;
        [SerializeField] public RectTransform markField;
        [SerializeField] public TextMeshProUGUI markedLabel;

        /// <summary>
        /// Each slot's position and its container GameObject are separate references, so they are
        /// set separately.
        /// </summary>
        [SerializeField] public PlayerPosition FirstMarkedPlayerPosition;
        [SerializeField] public PlayerPosition SecondMarkedPlayerPosition;
        [SerializeField] public GameObject FirstMarkedPlayerPositionContainer;
        [SerializeField] public GameObject SecondMarkedPlayerPositionContainer;
        [SerializeField] public TextMeshProUGUI markOpponentHint;
        [SerializeField] public TextMeshProUGUI markButtonLabel;

        /// <summary>
        /// Tempo panel: three toggles, kept together by TempoToggleGroup, with a Low, Med and High
        /// label for each.
        /// </summary>
        [Header("Tempo view")]
        [SerializeField] public TwoStateToggle tempoLow;
        [SerializeField] public TwoStateToggle tempoMedium;
        [SerializeField] public TwoStateToggle tempoHigh;
        [SerializeField] public TwoStateToggleGroup TempoToggleGroup;
        [SerializeField] public Image tempoTeamIcon;
        [SerializeField] public RectTransform tempoField;
        /// <summary>
        /// Icon, field and indicator follow the same pattern as the tackle panel, so changes to one
        /// usually apply to both.
        /// </summary>
        [SerializeField] public Image tempoIndicator;
        [SerializeField] public TextMeshProUGUI tempoToggleLabelLow;
        [SerializeField] public TextMeshProUGUI tempoToggleLabelMed;
        [SerializeField] public TextMeshProUGUI tempoToggleLabelHigh;
        [SerializeField] public TextMeshProUGUI teamTempoHint;
        [SerializeField] public TextMeshProUGUI tempoButtonLabel;

        /// <summary>
        /// Tackle panel: the toggles are named Easy, Medium and Aggressive, while their label
        /// fields are named Low, Med and High.
        /// </summary>
        [Header("Tackle view")]
        [SerializeField] public TwoStateToggle tackleEasy;
        [SerializeField] public TwoStateToggle tackleMedium;
        [SerializeField] public TwoStateToggle tackleAggressive;
        /// <summary>
        /// Groups the three tackle toggles in the same way as TempoToggleGroup.
        /// </summary>
        [SerializeField] public TwoStateToggleGroup TackleToggleGroup;
        [SerializeField] public Image tackleTeamIcon;
        [SerializeField] public RectTransform tackleField;
        [SerializeField] public Image tackleIndicator;
        [SerializeField] public TextMeshProUGUI tacklingToggleLabelLow;
        [SerializeField] public TextMeshProUGUI tacklingToggleLabelMed;
        [SerializeField] public TextMeshProUGUI tacklingToggleLabelHigh;
        [SerializeField] public TextMeshProUGUI tacklingStyleHint;
        [SerializeField] public TextMeshProUGUI tackleButtonLabel;
    }
}
