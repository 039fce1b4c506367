/*
 * View for a one-message popup: the label ModalFtueInfoMediator fills and the button that closes
 * it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    public class ModalFtueInfo : Alsanor.RoadToGlory.Mediators.MediatorView
    {
        [Header("labels")]
        public TextMeshProUGUI infoLabel;

        [Header("buttons")]
        public Button closeButton;
    }
}
