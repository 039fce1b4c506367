/*
 * Handles viewing a match schedule entry in local play: it marks the schedule as viewed and, if
 * the match's task is active, settles that match for the user's team. Settling applies the stored
 * injuries, grants the match rewards to both the economy and card models, and gives every team
 * player match XP. It then dispatches task completion, and only inside that callback does it
 * signal the schedule change and release. When the task is not active, only the schedule change is
 * signalled; an unknown schedule ID returns before anything changes.
 */
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using System;
	using Alsanor.RoadToGlory.Economy;
	using Alsanor.RoadToGlory.Ftue;
	using Alsanor.RoadToGlory.LocalStorage;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Teams;
	using Alsanor.RoadToGlory.Util;

	public class PlayScheduleLocal : Command
	{
		[Inject] public string MatchId { get; set; }
		[Inject] public IMatchScheduleFacade ScheduleFacade { get; set; }
		[Inject] public IAmateurLeagueModel AmateurLeague { get; set; }
		[Inject] public ScheduleChangedSignal ScheduleChanged { get; set; }
		[Inject] public ITaskManager TaskManager { get; set; }
		[Inject] public IUserTeam UserTeam { get; set; }
		[Inject] public IEconomyModel EconomyModel { get; set; }
		[Inject] public ICardModel CardModel { get; set; }
		[Inject] public IDrillModel DrillModel { get; set; }
		[Inject] public ILevelUtil LevelUtil { get; set; }
		[Inject] public ITimeUtil TimeUtil { get; set; }
		[Inject] public IViewManager ViewManager { get; set; }
		[Inject] public CompleteActiveTaskSignal CompleteActiveTaskSignal { get; set; }

		public override void Execute ()
		{
			MatchSchedule schedule = ScheduleFacade.MatchProvider.GetScheduleByID (MatchId);

			if (schedule == null) {
				return;
			}
				
			schedule.isViewed = true;

			// MatchId must also be a TaskType member name, or Enum.Parse throws after isViewed has
			// already been set.
			var matchTask = (TaskType)Enum.Parse (typeof(TaskType), MatchId);		

			if (TaskManager.IsTaskActive (matchTask)) {
				AmateurLeague.SetMatchForTaskViewed (matchTask);
			
				PostMatchVO match = AmateurLeague.Matches [matchTask].PostMatchData;

				CheckAndApplyPlayerInjuries (match);
				GiveRewardsToPlayer (match.rewards);
				ApplyExperienceGainToPlayers ();

				// The command is retained so it outlives the asynchronous task completion; the
				// delegate releases it after the schedule change is dispatched.
				Retain ();

				CompleteActiveTaskSignal.Dispatch (delegate {
					ScheduleChanged.Dispatch();
					Release();
				});

			} else {
				ScheduleChanged.Dispatch ();
			}
		}

		private void ApplyExperienceGainToPlayers ()
		{
			var matchXpType = DrillType.match;

			// Every player in UserTeam.Players gains match XP, not only the active ones, and each
			// gain is looked up by that player's own position.
			foreach (var playerData in UserTeam.Players) {
				StatXpGain statXpGain = DrillModel.GetXpForPlayerAndDrill (playerData.position, matchXpType);
				LevelUtil.ApplyXpToPlayer (playerData, statXpGain);
			}
		}

		private void CheckAndApplyPlayerInjuries (PostMatchVO match)
		{
			var injuredPlayers = match.SimulationResults.home.InjuredPlayers;

			// Each listed player is marked injured with the value 1 and stamped with the current
			// time as Unix time; the team update is dispatched once after the loop, and not at all
			// when the list is empty.
			if (injuredPlayers.Count > 0) {
				foreach (var playerID in injuredPlayers) {
					var playerData = UserTeam.PlayerByID (playerID);
					playerData.injured = 1;
					playerData.injuryTimestamp = TimeUtil.ConvertDateTimeToUnixTime(TimeUtil.CurrentTime);
				}
				UserTeam.DispatchTeamUpdated ();
			}
		}

		private void GiveRewardsToPlayer (RewardsVO rewards)
		{
			EconomyModel.AddRewards(rewards);
			CardModel.AddRewards(rewards);
		}
	}
}
