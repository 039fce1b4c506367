/*
 * Runs the popup that plays out a chosen team drill. On appear it fills in the drill icon, the
 * label and the affected player positions. It then builds messages from each team player's
 * stat-ups and level-up and starts a coroutine. The coroutine shows the messages and drives the
 * stopwatch from 0 to 100 percent over a time scaled by the message count. It then closes the
 * popup and dispatches the drill-use signal. A click on the foreground sets a flag that the
 * coroutine reads to finish the clock quickly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
	public class TeamDrillExecutionMediator : Mediator<TeamDrillExecutionView>
	{
		[Inject] public IStackableMessageViewStack    StackableMessageViewStack {get; set;}
		[Inject] public IDrillModel                   DrillModel { get; set; }
		[Inject] public IAssetNameHelper              AssetNameHelper { get; set; }
		[Inject] public ILocalizationHelper           LocalizationHelper { get; set; }
		[Inject] public IAssetsCache                  AssetsCache { get; set; }
		[Inject] public IUserTeam                     UserTeam { get; set; }
		[Inject] public ILevelUtil                    LevelUtil { get; set; }
		[Inject] public IPlayerPositionRenderer       PlayerPositionRenderer { get; set; }
		[Inject] public SendUseDrillSignal            SendUseDrillSignal { get; set; }

		/// <summary>
		/// Seconds of clock time budgeted per message: five messages give 5 * 1.6 = 8 seconds, and
		/// DoShowMessages never uses less than 3.
		/// </summary>
		private const   float  TimePerMessageAnimatingHalf   = 1.6f;

		/// <summary>
		/// Cast from the popup payload, so the view must be opened with a DrillType payload or
		/// every read throws.
		/// </summary>
		private DrillType      _selectedDrillType           { get { return (DrillType) payload;} }
		private bool           _fastForward;

		public override MediatorType MediatorType { get { return MediatorType.Popup;} }

		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();

			var affectedPlayers = DrillModel.GetAffectedPlayersForDrill(_selectedDrillType);
			PlayerPositionRenderer.RenderPlayerPositionsList(view.AffectedPlayerPositionsHorizontalList.transform, affectedPlayers);
			view.DrillTypeIcon.sprite = AssetsCache.GetSpriteByName(AssetNameHelper.GetIconForDrillType(_selectedDrillType));

			// Only sets the flag; DoShowMessages checks it each frame and applies the speed-up
			// once.
			view.ClickForeground.onClick.AddListener(delegate()
			{
				_fastForward = true;
			});
			view.StopWatchView.UpdatePercentualProgress(0);

			view.DrillTypeLabel.text = LocalizationHelper.GetTextForDrillType(_selectedDrillType);

			ShowMessages();
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();
			// Removes the listener added on appear so that a reused view does not stack several of
			// them.
			view.ClickForeground.onClick.RemoveAllListeners();
		}

		/// <summary>
		/// Called by DoShowMessages after the clock and the grace second; the signal carries the
		/// drill type and the affected player count, queried again from DrillModel.
		/// </summary>
		private void OnDone()
		{
			ViewManager.CloseView(this, null, CloseType.Ok);
			SendUseDrillSignal.Dispatch(_selectedDrillType, DrillModel.GetAffectedPlayersForDrill(_selectedDrillType).Count);
		}
		#region helpers
		private void ShowMessages()
		{
			var messages = new List<StackableMessageData>();
			foreach (var player in UserTeam.Players)
			{
				var xpGain = DrillModel.GetXpForPlayerAndDrill(player.position, _selectedDrillType);
				
				var levelupMessages = LevelUtil.GetStatUpsFromTraining(player, xpGain);
				// Stat-up messages go to a random index among the messages collected so far,
				// mixing players; level-ups below are appended at the current end, but later
				// stat-ups can still land before them.
				foreach (var levelupMessage in levelupMessages)
				{
					var statName = localization.GetText(LocalizationHelper.StatLocalizationKey(levelupMessage));
					var text = localization.GetText("teamdrill_execute_stat_up", player.lastName, statName);
					
					// insert it into random poisition
					messages.Insert(UnityEngine.Random.Range(0, messages.Count-1), CreateMessage(player, text));
				}

				if (LevelUtil.HasLevelUpFromTraining(player, xpGain))
				{
					// The level is shown as rawLevel truncated to one decimal.
					var message = localization.GetText("teamdrill_execute_level_up", player.lastName, player.rawLevel.TruncateToFirstDecimal());
					// insert it at the end
					messages.Add(CreateMessage(player, message));
				}
			}

			Job.make(DoShowMessages(messages));
		}

		private IEnumerator DoShowMessages(List<StackableMessageData> messages)
		{
			// Clears the flag left over from an earlier run; clicks during the following
			// two-second wait still count.
			_fastForward = false;
			yield return new WaitForSeconds(2f);
			// One message gives max(1.6, 3) = 3 seconds, so short runs still show a visible clock.
			var estimatedTime = Mathf.Max(messages.Count * TimePerMessageAnimatingHalf, 3f);

			StackableMessageViewStack.ShowMessages(view.ExecutionMessagesContainer, messages, 1);
			var time = 0f;
			var speedUpVal = 1f;

			while (time < estimatedTime)
			{
				var delta = Time.deltaTime;

				// The speedUpVal == 1 check applies the boost only once; with 6 seconds left it
				// becomes 18, so the rest passes in about a third of a second.
				if (_fastForward && speedUpVal == 1)
				{
					speedUpVal = (estimatedTime - time) * 3;
				}

				time += delta * speedUpVal;
				// Clamping makes the last frame show exactly 100 percent, which also ends the
				// loop.
				time = Mathf.Min(time, estimatedTime);
				
				var progress = (time / estimatedTime) * 100;
				view.StopWatchView.UpdatePercentualProgress(progress);
				yield return new WaitForEndOfFrame();
			}
			// a little grace time so the user can se the final result
			yield return new WaitForSeconds(1f);
			OnDone();	
		}

		/// <summary>
		/// The payload is read by DrillMessageCell.Initialize, which casts it to
		/// DrillExecutionMessageData; ResourcePath is the resource path of the cell to show.
		/// </summary>
		private StackableMessageData CreateMessage(TeamPlayerData playerData, string textMessage)
		{
			var message = new StackableMessageData();
			message.ResourcePath = "Training/Drills/TeamDrillsExecutionMessageCell";
			message.Payload = new DrillExecutionMessageData
	 		{
				PlayerName      = playerData.lastName,
				Message         = textMessage,
	 			PlayerPosition  = playerData.position
	 		};
			return message;
		}
		#endregion
	}
}
