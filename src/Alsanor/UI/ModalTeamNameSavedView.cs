/*
 * Holds the team name label, emblem image and message label that ModalTeamNameSavedMediator fills.
 */
using Alsanor.RoadToGlory.Mediators;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    public class ModalTeamNameSavedView : MediatorView
    {
        public TextMeshProUGUI TeamNameLabel;

        public Image TeamEmblemIcon;

        public TextMeshProUGUI MessageLabel;
    }
}
