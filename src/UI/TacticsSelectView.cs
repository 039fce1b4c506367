/*
 * Exposes the tactics selection popup's scene references to its mediator. These are the OK and
 * cancel buttons, five tactic toggles with their labels, the header name and icon, the glow grid,
 * one arrow per tactic, the description text, the formation container and two alternative content
 * roots.
 */
using Alsanor.RoadToGlory.Mediators;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class TacticsSelectView : MediatorView
    {
        public Button OkButton;
        public Button CancelButton;
        /// <summary>
        /// The mediator reads the toggle group from this toggle alone when it changes
        /// allowSwitchOff.
        /// </summary>
        public Toggle CounterAttackButton;
        public Toggle PressingButton;
        public Toggle PosessionButton;
        public Toggle WingPlayButton;
        public Toggle CrowdBoxButton;

        public TextMeshProUGUI headerTacticName;
        public Image headerTacticIcon;
        public TacticGlowView tacticGlow;
        public RectTransform tacticArrowCounterAttack;
        public RectTransform tacticArrowPressing;
        public RectTransform tacticArrowPossession;
        public RectTransform tacticArrowWing;
        public RectTransform tacticArrowCrowd;
        public TextMeshProUGUI tacticDescription;
        /// <summary>
        /// Its children are detached and rebuilt each time the mediator renders the formation.
        /// </summary>
        public RectTransform formationRoot;
        public TextMeshProUGUI SelectTacticLabel;

        [Header("button labels")]
        public TextMeshProUGUI cancelButtonLabel;
        public TextMeshProUGUI counterButtonLabel;
        public TextMeshProUGUI pressingButtonLabel;
        public TextMeshProUGUI posessionButtonLabel;
        public TextMeshProUGUI wingButtonLabel;
        public TextMeshProUGUI crowdButtonLabel;
        public TextMeshProUGUI OKButtonLabel;

        [Header("Transforms")]
        public GameObject ActiveTacticContentRoot;
        public GameObject NoTacticContentRoot;
    }
}
