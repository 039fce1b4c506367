/*
 * Routes the game's signals to commands according to whether the user is in the FTUE state
 * reported by the user controller. When executed, the command first clears the bindings of a fixed
 * list of signals and then binds them again from one of two tables. In the FTUE table most signals
 * lead to commands whose names end in Local, and many signals are bound with no command at all. In
 * the default table most signals get full commands, some chained in sequence. Each run therefore
 * replaces the previous routing for every listed signal.
 */
using Alsanor.RoadToGlory.Commands.Tracking;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Commands.Transfer;

namespace Alsanor.RoadToGlory.Commands
{
	public class BindSignals : strange.extensions.command.impl.Command
	{
		/// <summary>
		/// Read once per execution to pick the binding table; it must be bound by the injector
		/// before this command runs.
		/// </summary>
		[Inject]
		public IUserController userController { get; set; }

		public override void Execute ()
		{
			// Unbinding comes first because, in StrangeIoC, Bind on a key that already exists
			// returns that binding, and To appends to it. Without this step, a second run would
			// keep the old commands alongside the new ones.
			UnbindFtueSignals ();

			// The branch is chosen only at execution time. If the FTUE state changes later, the
			// routing stays as it is until this command runs again.
			if (userController.IsFTUE ())
			{
				BindFtueCommands ();
			} else
			{
				BindDefaultCommands ();
			}
		}

		/// <summary>
		/// The list covers every signal that appears in both tables. It does not include
		/// ViewRenderedSignal, StartedNewTaskSignal or SyncUncoveredCardsSignal, which are each
		/// bound in only one table.
		/// </summary>
		private void UnbindFtueSignals()
		{
			commandBinder.Unbind<SaveTacticsSignal>();
			commandBinder.Unbind<ChangeFormationSignal>();
			commandBinder.Unbind<SendUseCardsSignal>();
			commandBinder.Unbind<SendUseDrillSignal>();
			commandBinder.Unbind<CollectMerchandiseSignal>();
			commandBinder.Unbind<SendSkipDrillSignal>();
			commandBinder.Unbind<SendSkipCardTimeoutSignal>();
			commandBinder.Unbind<CheatEconomySignal>();
			commandBinder.Unbind<TryHealInjuredPlayerSignal>();
			commandBinder.Unbind<TryReleasePlayerSignal>();
			commandBinder.Unbind<RestorePlayerConditionSignal>();
			commandBinder.Unbind<RestoreTeamConditionSignal>();
			commandBinder.Unbind<PurchaseProductSignal>();
			commandBinder.Unbind<LoadMatchCollectRewardsSignal>();
			commandBinder.Unbind<LoadMatchDataSignal>();
			commandBinder.Unbind<LoadUserProfileSignal>();
			commandBinder.Unbind<SaveMatchSetupSignal>();
			commandBinder.Unbind<LoadLeagueTableSignal>();
			commandBinder.Unbind<HirePremiumMarketPlayerSignal> ();
			commandBinder.Unbind<BidOnPlayerSignal> ();
			commandBinder.Unbind<GetBiddingItemsSignal> ();
			commandBinder.Unbind<GetPremiumMarketPlayersSignal>();
			commandBinder.Unbind<DiscardPlayerBiddingItemSignal> ();
			commandBinder.Unbind<ClaimPlayerSignal> ();
			commandBinder.Unbind<PostMatchViewedSignal> ();
			commandBinder.Unbind<CollectTaskRewardSignal> ();
			commandBinder.Unbind<ChangeKitCustomizationsSignal> ();
			commandBinder.Unbind<LoadPracticeUserProfileSignal> ();
			commandBinder.Unbind<GetPracticeMatchCandidatesSignal> ();
			commandBinder.Unbind<SchedulePracticeMatchSignal> ();
			commandBinder.Unbind<CheatSchedulePracticeMatchSignal> ();
			commandBinder.Unbind<CompleteActiveTaskSignal>();
			commandBinder.Unbind<ClosedPostMatchSignal>();
			commandBinder.Unbind<OpenUnopenedCardsSignal>();
			commandBinder.Unbind<ShowAppRatingSignal>();
			commandBinder.Unbind<ShowTaskPreviewSignal>();
			commandBinder.Unbind<ValidatePaymentSignal>();
		}

		/// <summary>
		/// Most signals here map to a Local command. Signals bound with no To are registered but
		/// have no command, so dispatching them during FTUE runs nothing from this binder.
		/// </summary>
		private void BindFtueCommands()
		{
			// These two bindings exist only in the FTUE table.
			commandBinder.Bind<ViewRenderedSignal>().To<CheckTaskPreviewBasedOnViewType>().Pooled();
			commandBinder.Bind<StartedNewTaskSignal>().To<CheckTaskPreviewBasedOnStartedTask>().Pooled();
			commandBinder.Bind<SaveTacticsSignal>().To<SaveTacticsLocal>().Pooled();
			commandBinder.Bind<ChangeFormationSignal>().To<ChangeFormationLocal>().Pooled();
			// InSequence makes TrackUseCards start only after UseCardsLocal has finished,
			// including when the first command is retained.
			commandBinder.Bind<SendUseCardsSignal>().To<UseCardsLocal>().To<TrackUseCards>().Pooled().InSequence();
			commandBinder.Bind<SendUseDrillSignal>().To<UseDrillLocal>().Pooled();
			commandBinder.Bind<CollectMerchandiseSignal>().To<CollectMerchandiseLocal>().Pooled();
			commandBinder.Bind<SendSkipDrillSignal>().To<SkipDrillLocal>().Pooled();
			commandBinder.Bind<SendSkipCardTimeoutSignal>().To<SkipCardTimeoutLocal>().Pooled();
			commandBinder.Bind<CheatEconomySignal>().To<CheatEconomyLocal>().Pooled();
			commandBinder.Bind<TryHealInjuredPlayerSignal>().To<TryHealInjuredPlayerLocal>().Pooled();
			commandBinder.Bind<RestorePlayerConditionSignal>().To<RestorePlayerConditionLocal>().Pooled();
			commandBinder.Bind<RestoreTeamConditionSignal>().To<RestoreTeamConditionLocal>().Pooled();
			commandBinder.Bind<PurchaseProductSignal>().To<PurchaseProductLocal>().Pooled();
			// During FTUE the collect-rewards signal goes to LoadMatchDataLocal, not to the
			// rewards command used in the default table.
			commandBinder.Bind<LoadMatchCollectRewardsSignal>().To<LoadMatchDataLocal>().Pooled();
			// The same command handles this signal in both tables.
			commandBinder.Bind<LoadMatchDataSignal>().To<LoadMatchDataCommand>().Pooled();
			commandBinder.Bind<SaveMatchSetupSignal>().To<SaveMatchSetupLocal>().Pooled();
			// Bound without a command, so a user-profile load request does nothing during FTUE.
			commandBinder.Bind<LoadUserProfileSignal>();
			commandBinder.Bind<LoadLeagueTableSignal>();
			commandBinder.Bind<GetPremiumMarketPlayersSignal>();
			commandBinder.Bind<HirePremiumMarketPlayerSignal>().To<HirePremiumPlayerLocal>().Pooled();
			commandBinder.Bind<GetBiddingItemsSignal>();
			commandBinder.Bind<BidOnPlayerSignal>();
			commandBinder.Bind<DiscardPlayerBiddingItemSignal>();
			commandBinder.Bind<ClaimPlayerSignal>();
			commandBinder.Bind<CollectTaskRewardSignal>().To<CollectTaskRewardLocal> ().Pooled();
			commandBinder.Bind<ChangeKitCustomizationsSignal>();
			commandBinder.Bind<LoadPracticeUserProfileSignal>();
			commandBinder.Bind<ShowTaskPreviewSignal>().To<ShowTaskPreview> ().Pooled();
			commandBinder.Bind<ValidatePaymentSignal>();
			commandBinder.Bind<CompleteActiveTaskSignal>().To<CompleteActiveTask>().Pooled();
			commandBinder.Bind<GetPracticeMatchCandidatesSignal>();
			commandBinder.Bind<SchedulePracticeMatchSignal>();
			commandBinder.Bind<CheatSchedulePracticeMatchSignal>();
			// Closing the post-match screen advances the local schedule during FTUE. The default
			// table binds this signal with no command.
			commandBinder.Bind<ClosedPostMatchSignal>().To<PlayScheduleLocal>().Pooled();
			commandBinder.Bind<PostMatchViewedSignal>();
			commandBinder.Bind<OpenUnopenedCardsSignal>();
			commandBinder.Bind<TryReleasePlayerSignal>();
			commandBinder.Bind<ShowAppRatingSignal>();
		}

		/// <summary>
		/// Several signals here are chained with InSequence, so the tracking and app-rating check
		/// commands run only after the main command completes.
		/// </summary>
		private void BindDefaultCommands()
		{
			commandBinder.Bind<SaveTacticsSignal>().To<SaveTactics>().Pooled();
			commandBinder.Bind<SendUseCardsSignal>().To<SendUseCards>().To<TrackUseCards>().To<CheckIfAppRatingShouldBeShownOnTrainPlayer>().Pooled().InSequence();
			// The order matters here: substitution tracking runs first, then the formation change,
			// then the app-rating check.
			commandBinder.Bind<ChangeFormationSignal>().To<TrackInjuredPlayerSubstitution>().To<ChangeFormation>().To<CheckIfAppRatingShouldBeShownOnFormationChange>().Pooled().InSequence();
			commandBinder.Bind<SendUseDrillSignal>().To<SendUseDrill>().To<CheckIfAppRatingShouldBeShownOnUseDrills>().Pooled().InSequence();
			commandBinder.Bind<CollectMerchandiseSignal>().To<CollectMerchandise>().Pooled();
			commandBinder.Bind<SendSkipDrillSignal>().To<SendSkipDrill>().Pooled();
			commandBinder.Bind<SendSkipCardTimeoutSignal>().To<SendSkipCardTimeout>().Pooled();
			commandBinder.Bind<CheatEconomySignal>().To<CheatEconomy>().Pooled();
			commandBinder.Bind<TryHealInjuredPlayerSignal>().To<TryHealInjuredPlayer>().Pooled();
			commandBinder.Bind<TryReleasePlayerSignal>().To<TryReleasePlayer>().Pooled();
			commandBinder.Bind<RestorePlayerConditionSignal>().To<RestorePlayerCondition>().Pooled();
			commandBinder.Bind<RestoreTeamConditionSignal>().To<RestoreTeamCondition>().Pooled();
			commandBinder.Bind<PurchaseProductSignal>().To<PurchaseProduct>().Pooled();
			commandBinder.Bind<LoadMatchCollectRewardsSignal>().To<LoadMatchDataCollectRewards>().Pooled();
			commandBinder.Bind<LoadMatchDataSignal>().To<LoadMatchDataCommand>().Pooled();
			commandBinder.Bind<LoadUserProfileSignal>().To<LoadUserProfile>().Pooled();
			commandBinder.Bind<LoadPracticeUserProfileSignal>().To<LoadPracticeUserProfile>().Pooled();
			commandBinder.Bind<SaveMatchSetupSignal>().To<SaveMatchSetup>().Pooled();
			commandBinder.Bind<LoadLeagueTableSignal>().To<LoadLeagueTable>().Pooled();
			commandBinder.Bind<HirePremiumMarketPlayerSignal>().To<HirePremiumMarketPlayer>().Pooled();
			commandBinder.Bind<BidOnPlayerSignal>().To<BidOnPlayerCommand>().Pooled();
			commandBinder.Bind<GetPremiumMarketPlayersSignal>().To<GetPremiumMarketPlayers>().Pooled();
			commandBinder.Bind<DiscardPlayerBiddingItemSignal>().To<DiscardBiddingTransferMarketPlayer>().Pooled();
			commandBinder.Bind<ClaimPlayerSignal>().To<ClaimPlayerCommand>().Pooled();
			commandBinder.Bind<PostMatchViewedSignal>().To<MarkScheduleViewed>().Pooled();
			// The reverse of the FTUE table: collecting task rewards, showing the task preview and
			// completing the active task have no command outside FTUE.
			commandBinder.Bind<CollectTaskRewardSignal>();
			// This chain has neither Pooled nor InSequence, so new command instances are created
			// for each dispatch, and LoadMatchSchedules does not wait for a retained
			// ApplyKitCustomizations.
			commandBinder.Bind<ChangeKitCustomizationsSignal>().To<ApplyKitCustomizations>().To<LoadMatchSchedules>();
			commandBinder.Bind<ShowTaskPreviewSignal>();
			commandBinder.Bind<ValidatePaymentSignal>().To<ValidatePayment>().Pooled();
			commandBinder.Bind<GetPracticeMatchCandidatesSignal>().To<GetPracticeMatchCandidates>().Pooled();
			commandBinder.Bind<SchedulePracticeMatchSignal>().To<SchedulePracticeMatch>().Pooled();
			commandBinder.Bind<CheatSchedulePracticeMatchSignal>().To<CheatSchedulePracticeMatch>().Pooled();
			// This binding exists only in the default table.
			commandBinder.Bind<SyncUncoveredCardsSignal>().To<SyncUncoveredTrainingCards>().Pooled();
			commandBinder.Bind<OpenUnopenedCardsSignal>().To<OpenUnopenedCardsView>().Pooled();
			commandBinder.Bind<CompleteActiveTaskSignal>();
			commandBinder.Bind<ClosedPostMatchSignal>();
			commandBinder.Bind<ShowAppRatingSignal>().To<ShowAppRating>().Pooled();
		}
	}
}
