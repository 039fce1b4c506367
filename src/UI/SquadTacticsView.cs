/*
 * Holds the squad tactics screen's scene references, grouped in the inspector by Header into
 * labels, buttons, images, save controls, containers and other views. The two helper methods
 * gather drag handlers and slot groups from this object's hierarchy. GetComponentsInChildren
 * searches the object itself and its children but skips inactive objects.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    using SquadTactics;
    using RoadToGlory.View;

    public class SquadTacticsView : RoadToGlory.Mediators.MediatorView
    {
        [Header("labels")]
        public TextMeshProUGUI SelectedTacticLabel;
        public TextMeshProUGUI ConditionLabel;
        public TextMeshProUGUI RatingLabel;
        public TextMeshProUGUI FitSquadLabel;
        [Header("buttons")]
        public Button TacticsButton;
        public Button TopBarTacticsButton;
        public TwoStepButton RestButton;
        public Button BenchButton;
        [Header("images")]
        public Image SelectedTacticIcon;
        public RatingQualityView RatingQualityIcon;
        public Image TeamLogoIcon;
        [Header("save")]
        public SaveFormationChangesView SaveFormationView;
        public TransitionProxy SaveTransitionProxy;
        [Header("transforms")]
        public RectTransform SquadPlayersContainer;
        public RectTransform PlayersNotRestedContainer;
        public RectTransform PlayersRestedContainer;
        [Header("other")]
        public BenchView BenchView;
        public Ftue.SwapPlayer.SwapPlayerOverlayView SwapPlayersOverlay;

        public void OnValidate()
        {
        }

        /// <summary>
        /// Searched on each call, so callers get whatever is active in the hierarchy at that
        /// moment.
        /// </summary>
        public PlayerDragHandler[] GetPlayerHandler()
        {
            return this.GetComponentsInChildren<PlayerDragHandler>();
        }

        public PlayerSlotGroup[] GetGroupHandler()
        {
            return this.GetComponentsInChildren<PlayerSlotGroup>();
        }
    }
}
