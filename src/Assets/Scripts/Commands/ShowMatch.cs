/*
 * A Strange IoC command that picks and opens the screen for one scheduled match. Execute tests the
 * cases in order: a blocked match shows a popup, and a live match running for this match ID opens
 * the live view. A played match loads its data and collects rewards, a preparable match loads
 * match setup, and any other match loads user profiles. Each asynchronous load retains the command
 * until its success callback releases it, or OnError fails it.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;
using Alsanor.RoadToGlory.Audio;
using Alsanor.RoadToGlory.LiveMatch;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.UI.LiveMatch;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands {
	public class ShowMatch : Command {
		[Inject]
		public MatchSchedule Schedule { get; set; }

		[Inject]
		public ILiveMatchObserverFacade LiveMatchObserver { get; set; }

		[Inject]
		public ILocalizationService LocalizationService { get; set; }

		[Inject]
		public IUserController UserController { get; set; }

		[Inject]
		public ITimeUtil TimeUtil { get; set; }

		[Inject]
		public LoadMatchCollectRewardsSignal LoadMatchCollectRewardsSignal { get; set; }

		[Inject]
		public LoadMatchDataSignal LoadMatchDataSignal { get; set; }

		[Inject]
		public LoadUserProfileSignal LoadProfileSignal { get; set; }

		[Inject]
		public LoadPracticeUserProfileSignal LoadPracticeUserProfileSignal { get; set; }

		[Inject]
		public IViewManager ViewManager { get; set; }

		[Inject]
		public IAmateurMatchScheduler AmateurMatchScheduler { get; set; }

		/// <summary>
		/// The live-match check comes before isPlayed, so a match still running live opens the live
		/// view and not its result.
		/// </summary>
		public override void Execute() {

			if(AmateurMatchScheduler.IsMatchBlocked(Schedule))
			{
				ViewManager.OpenView(ViewType.modal_ftue_blocker, LocalizationService.GetText("match_blocked_popup"));
			}
			else if(ShouldShowActiveLiveMatch())
			{
				PostMatchVO match = LiveMatchObserver.Get().ActiveLiveMatch;
				ViewManager.OpenView(ViewType.live_match, new LiveMatchPayload(match, LiveMatchObserver.Get().CurrentTickId));
			}
			else if(Schedule.isPlayed)
			{
				// A played match not yet viewed opens the result card screen, and one already
				// viewed opens the plain match view.
				ViewType viewType = (Schedule.isViewed) ? ViewType.match : ViewType.match_result_card_screen;

				DispatchLoadMatchDataCollectRewardsAndSetToViewed(Schedule.MatchID, viewType);
			}
			else if(ShouldShowMatchSetup())
			{
				DispatchLoadMatchData(Schedule.MatchID, ViewType.match_setup);
			}
			else
			{
				DispatchLoadUserProfile(GetOpponentId(), Schedule.CompetitionType.IsPractice());
			}
		}
		
		private string GetOpponentId()
		{
			// If the home team ID equals the user's ID, the away team is the opponent. Otherwise
			// the home team is taken, even when the user is on neither side.
			return (Schedule.HomeTeam.ID == UserController.userID) ? Schedule.AwayTeam.ID : Schedule.HomeTeam.ID;
		}
		
		private bool ShouldShowMatchSetup()
		{
			return Schedule.IsPreparable(TimeUtil.CurrentTime);
		}
		
		private bool ShouldShowActiveLiveMatch()
		{
			// Both conditions are needed: an active live match for a different match ID leaves
			// this check false.
			return LiveMatchObserver.Get().HasActiveLiveMatch() && LiveMatchObserver.Get().ActiveLiveMatchSchedule.MatchID == Schedule.MatchID;
		}

		private void DispatchLoadMatchDataCollectRewardsAndSetToViewed(string matchId, ViewType viewType) {
			// Retain keeps the command alive past Execute until the callback calls Release or
			// OnError calls Fail.
			Retain ();
			LoadMatchCollectRewardsSignal.Dispatch(matchId, match => {
				OnLoadMatch(viewType, match);
				Release ();
			}, OnError);
		}

		private void DispatchLoadMatchData(string matchId, ViewType viewType) {
			Retain ();
			LoadMatchDataSignal.Dispatch (matchId, match => {
				OnLoadMatch(viewType, match);
				Release ();
			}, OnError);
		}

		private void DispatchLoadUserProfile(string userId, bool isPractice) {
			Retain ();
			if(isPractice)
			{
				// Practice profiles are requested by match ID, so the userId argument is not used
				// in this branch.
				LoadPracticeUserProfileSignal.Dispatch(Schedule.MatchID, OnLoadProfile, OnError);
			}
			else
			{
				// The array holds the current user first and the opponent second.
				string[] userIdArray = new string[2] {UserController.userID, userId};
				LoadProfileSignal.Dispatch(userIdArray, OnLoadProfile, OnError);
			}
		}

		private void OnLoadMatch(ViewType viewType, PostMatchVO match){
			ViewManager.OpenView (viewType, match);
		}

		private void OnLoadProfile(UserProfilesVO profile ){
			ViewManager.OpenView(ViewType.user_profile, profile);
			// The Release is here and not in a lambda because OnLoadProfile is passed to both
			// profile signals directly.
			Release ();
		}

		private void OnError(Exception error){
			ViewManager.OpenView (ViewType.modal_failure, error.Message);
			// On the error path, Fail ends the retained command in place of Release.
			Fail();
		}
	}
}
