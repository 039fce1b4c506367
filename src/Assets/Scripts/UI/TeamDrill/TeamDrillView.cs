/*
 * Holds the inspector-assigned parts of the team drill screen that TeamDrillMediator fills in: the
 * list that receives drill option cells, the skip-timeout panel with its radial image, label and
 * two-step button, the header labels, and the blocker over the task banner.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    using Mediators;

    public class TeamDrillView : MediatorView
    {
        public VerticalLayoutGroup DrillOptionButtonsVerticalList;
        public TextMeshProUGUI TeamRestingLabel;
        public RectTransform SkipTimeoutContainer;
        public TwoStepButton SkipTimeButton;
        public Image RemainingTimeRadialImage; 

        [Header("Labels")]
        public TextMeshProUGUI RemainingTimeLabel;
        public TextMeshProUGUI HeaderLabel;
        public TextMeshProUGUI SubHeaderLabel;
        public TextMeshProUGUI TopLabel;

        [Header("Task Helper")]
        public RectTransform BlockerForTaskBanner;
    }
}
