/*
 * Holds the two buttons and four labels that PlayerPurchaseConfirmMediator hooks up and fills.
 * This view has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI.Transfer
{
	public class PlayerPurchaseConfirmView : MediatorView
	{
		[Header("Buttons")]
		public Button CloseButton;

		public Button ToSquadButton;

		[Header("Labels")]
		public TMPro.TextMeshProUGUI HeaderText;

		public TMPro.TextMeshProUGUI DescriptionText;

		public TMPro.TextMeshProUGUI CloseButtonLabel;

		public TMPro.TextMeshProUGUI ToSquadButtonLabel;
	}
}
