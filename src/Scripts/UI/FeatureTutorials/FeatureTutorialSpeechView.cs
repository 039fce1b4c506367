/*
 * Holds the speech popup's message label and next button, which FeatureTutorialSpeechMediator
 * fills and listens to.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI.FeatureTutorials
{
    public class FeatureTutorialSpeechView : MediatorView
    {
        [Header("Label")]
        public TextMeshProUGUI MessageLabel;

        [Header("Button")]
        public Button NextButton;
    }
}
