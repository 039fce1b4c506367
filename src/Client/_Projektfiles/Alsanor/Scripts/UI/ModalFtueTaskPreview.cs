/*
 * View for the task-intro popup: a message label and a close button, both used by
 * ModalFtueTaskPreviewMediator.
 */
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Util.Extensions;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
	public class ModalFtueTaskPreview : MediatorView
	{
        [Header("labels")]
        public TextMeshProUGUI messageLabel;

		[Header("buttons")]
		public Button closeButton;
	}
}
