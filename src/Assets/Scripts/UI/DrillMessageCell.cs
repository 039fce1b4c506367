/*
 * Defines the per-message data built by the drill execution popup and the stacked cell that
 * displays it: a position badge, the player's last name and the text.
 */
using TMPro;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.UI
{
	public class DrillExecutionMessageData
	{
		public string        PlayerName;
		public string        Message;
		public PlayerTypes   PlayerPosition;
	}

	public class DrillMessageCell : StackableNotificationCell
	{
		[UnityEngine.SerializeField] private PlayerPosition    playerPosition;
		[UnityEngine.SerializeField] private TextMeshProUGUI   playerNameLabel;
		[UnityEngine.SerializeField] private TextMeshProUGUI   messageLabel;

		public override void Initialize(object payload)
		{
			// A payload of any other type throws an InvalidCastException here.
			var data = (DrillExecutionMessageData)payload;
			// A NONE position hides the badge but still calls Setup on it.
			playerPosition.gameObject.SetActive(data.PlayerPosition != PlayerTypes.NONE);
			playerPosition.Setup(data.PlayerPosition, true);
			
			playerNameLabel.text = data.PlayerName;
			messageLabel.text = data.Message;
		}
	}
}
