/*
 * View for entering and submitting a team name. It holds inspector-assigned references grouped by
 * Header attributes: containers for the submit and information panels and the validation warning,
 * labels, the name input field and its texts, submit, continue and cancel buttons, and an animator
 * for the bottom buttons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI.Ftue.SubmitName
{
    public class ModalSubmitTeamName : Alsanor.RoadToGlory.Mediators.MediatorView
    {
        [Header("transforms")]
        public Transform SubmitTeamNameTransform;
        public Transform InformationTransform;
        public Transform ValidationWarningContainer;

        [Header("labels")]
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI InstructionLabel;
        public TextMeshProUGUI InfoMessageLabel;
        public TextMeshProUGUI ValidationWarningLabel;

        [Header("inputfields")]
        public InputField TeamNameInputField;

        [Header("texts")]
        public Text TeamNameInputText;
        public Text TeamNamePlaceholder;

        [Header("buttons")]
        public Button SubmitButton;
        public Button ContinueButton;
        public Button CancelButton;

        [Header("other")]
        public Animator BottomButtonsAnimator;

        public void OnValidate()
        {
        }
    }
}
