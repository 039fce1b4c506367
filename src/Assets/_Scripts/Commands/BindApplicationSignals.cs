using strange.extensions.command.impl;
using Alsanor.RoadToGlory.BackendEvents;
using Alsanor.RoadToGlory.Commands.Config;
using Alsanor.RoadToGlory.Commands.Tracking;
using Alsanor.RoadToGlory.Commands.Transfer;

namespace Alsanor.RoadToGlory.Commands
{
    public class BindApplicationSignals : Command
    {
        public override void Execute()
        {
            BindStartSignals();
            BindLifecycleSignals();
            BindErrorSignals();
            BindGameSignals();
        }

        private void BindStartSignals()
        {
            commandBinder.Bind<StartFtueSignal>()
                .To<StartTracking>()
                .To<StartFunnelTracking>()
                .To<InitializeSession>()
                .To<SetupUser>()
                .To<InflateGainsAndCosts>()
                .To<ChangePlaceHoldersInAmateurLeague>()
                .To<PersistGameStateLocal>()
                .To<PlayBackgroundMusic>()
                .To<ClearLoadingIndicator>()
                .To<ShowIntroVideo>()
                .To<ShowSubmitTeamName>()
                .InSequence();

            commandBinder.Bind<ContinueFtueSignal>()
                .To<ApplyPersistedGamestate>()
                .To<StartTracking>()
                .To<StartFunnelTracking>()
                .To<InitializeSession>()
                .To<InflateGainsAndCosts>()
                .To<ChangePlaceHoldersInAmateurLeague>()
                .To<PlayBackgroundMusic>()
                .To<ClearLoadingIndicator>()
                .To<ShowNavigation>()
                .To<ShowTaskHeaderView>()
                .To<ShowDashboardOrSubmitTeamName>()
                .To<CheckIfTasksCompleted>()
                .InSequence();

            commandBinder.Bind<StartWithoutFtueSignal>()
                .To<StartTracking>()
                .To<StartExtendedFunnelTracking>()
                .To<InitializeSession>()
                .To<ClearUsageStatistics>()
                .To<InitUser>()
                .To<InflateGainsAndCosts>()
                .To<SendStartupBackendRequests>()
                .To<UpdateMatchScheduleAndObserverFacades>()
                .To<SetupLiveMatchObserver>()
                .To<ConnectToWebSocketServer>()
                .To<StartValidatingPayments>()
                .To<PlayBackgroundMusic>()
                .To<ClearLoadingIndicator>()
                .To<ShowNavigation>()
                .To<ShowDashboard>()
                .To<CheckIfShouldShowGameGotStoppedButStillPlayableView>()
                .To<GetAllBackendEvents>()
                .InSequence();

            commandBinder.Bind<TeamNameChangedSignal>()
                .To<ChangePlaceHoldersInAmateurLeague>()
                .To<PersistGameStateLocal>()
                .To<ShowNavigation>()
                .To<ShowTaskHeaderView>()
                .To<ShowFtueOutro>()
                .InSequence();

            commandBinder.Bind<UserFinishedFtueSignal>()
                .To<RemoveTaskHeaderView>()
                .To<CompleteFTUE>()
                .To<StopFunnelTracking>()
                .To<JoinUser>()
                .To<BindSignals>()
                .To<StartExtendedFunnelTracking>()
                .To<SendStartupBackendRequests>()
                .To<UpdateMatchScheduleAndObserverFacades>()
                .To<SetupLiveMatchObserver>()
                .To<ConnectToWebSocketServer>()
                .To<StartValidatingPayments>()
                .To<DispatchJoinProcessCompleted>()
                .To<ShowFtuePromotionPopups>()
                .To<GetAllBackendEvents>()
                .InSequence();

            commandBinder.Bind<SendStartupBackendRequestsSignal>()
                .To<LoadLeagueTable>()
                .To<LoadMatchSchedules>()
                .To<GetAuctionEvents>()
                .To<GetBiddingMarketPlayers>();

            commandBinder.Bind<LoginResultSignal>().To<UpdateErrorAnalytics>();
            commandBinder.Bind<ShowIntroVideoSignal>().To<ShowIntroVideo>();
        }

        private void BindLifecycleSignals()
        {
            commandBinder.Bind<EnterBackgroundSignal>().To<FlushBackendRequests>().To<ScheduleLocalNotifications>();
            commandBinder.Bind<ExitBackgroundSignal>().To<CancelLocalNotifications>().To<GetAllBackendEvents>();
            commandBinder.Bind<AudioSettingsChangedSignal>().To<SaveAudioSettings>().To<UpdateAudioVolume>().InSequence();
            commandBinder.Bind<RestartApplicationSignal>()
                .To<DestroyViews>()
                .To<ImmediateShowLoadingScreen>()
                .To<CheckIfShouldShowGameGotStoppedAndNotPlayableView>()
                .To<LoadConfigs>()
                .To<CheckFtueComplete>()
                .InSequence();
        }

        private void BindErrorSignals()
        {
            commandBinder.Bind<NoInternetSignal>().To<LogNoInternetError>().To<ShowNoInternetPopup>();
            commandBinder.Bind<LogBackendExceptionSignal>().To<LogBackendException>();
            commandBinder.Bind<FatalErrorSignal>().To<LogBackendException>().To<ShowFatalError>();
            commandBinder.Bind<ConnectionForbiddenSignal>().To<HandleConnectionForbidden>();
            commandBinder.Bind<ForceUpdateSignal>().To<ShowForceUpdatePopup>();
            commandBinder.Bind<UpdateNowSignal>().To<OpenGooglePlayStoreLink>();
        }

        private void BindGameSignals()
        {
            commandBinder.Bind<OpenedViewSignal>().To<ShowFeatureTutorialCommand>().To<ShowFeatureTutorialEffectCommand>();
            commandBinder.Bind<DisplayTooltipSignal>().To<DisplayTooltipCommand>();
            commandBinder.Bind<ShowMatchSignal>().To<ShowMatch>();
            commandBinder.Bind<ShowSeasonProgressionSignal>().To<ShowLeagueProgression>();
            commandBinder.Bind<GetAllBackendEventsSignal>().To<GetAllBackendEvents>();
            commandBinder.Bind<ConsumeBackendEventSignal>().To<ConsumeBackendEvent>();
            commandBinder.Bind<GetAuctionEventsSignal>().To<GetAuctionEvents2>();
            commandBinder.Bind<GetBiddingMarketPlayersSignal>().To<GetBiddingMarketPlayers>();
            commandBinder.Bind<WonBiddingSignal>().To<WonBiddingCommand>().To<TrackBiddingResultCommand>();
            commandBinder.Bind<LostBiddingSignal>().To<LostBiddingCommand>().To<TrackBiddingResultCommand>();
            commandBinder.Bind<ShowNotificationBannerSignal>().To<ShowNotificationBannerCommand>();
            commandBinder.Bind<PlayerPurchaseSucceededSignal>().To<StoreNewlyAddedPlayerTemporarily>();
            commandBinder.Bind<SignSponsorSignal>().To<SignSponsor>();
            commandBinder.Bind<CancelSponsorSignal>().To<CancelSponsor>();
            commandBinder.Bind<ViewedCustomizationSignal>().To<SetViewedCustomization>();
            commandBinder.Bind<OpenShopSignal>().To<OpenShop>();
            commandBinder.Bind<PurchaseSuccessSignal>().To<PurchaseSuccess>();
            commandBinder.Bind<PurchaseFailedSignal>().To<PurchaseFailed>();
            commandBinder.Bind<PostponeAppRatingSignal>().To<PostponeAppRating>();
            commandBinder.Bind<DismissAppRatingSignal>().To<DismissAppRating>();
            commandBinder.Bind<PerformAppRatingSignal>().To<PerformAppRatingOnPlayStore>();
            commandBinder.Bind<ShowHelpSignal>().To<ShowHelpshift>();
        }
    }
}
