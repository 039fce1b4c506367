/*
 * Exposes the multi-step tutorial popup's header and description labels, its back and continue
 * buttons, the speech box repositioned per step, and the animator whose Open flag drives step
 * transitions.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.View
{
    public class MultiStepTutorialView : MediatorView
    {
        [Header("Labels")]
        public TextMeshProUGUI HeaderLabel;
        public TextMeshProUGUI DescriptionLabel;

        [Header("Buttons")]
        public Button StepBackButton;
        public Button ContinueButton;
        
        [Header("Transforms")]
        public RectTransform SpeechContainer;

        [Header("Animators")]
        public Animator StepTransitionAnimator;

        public void OnValidate()
        {
        }
    }
}
