using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UI.Cheating;
using Alsanor.RoadToGlory.UI.Dashboard;
using Alsanor.RoadToGlory.UI.FeatureTutorials;
using Alsanor.RoadToGlory.UI.Ftue;
using Alsanor.RoadToGlory.UI.Ftue.SubmitName;
using Alsanor.RoadToGlory.UI.LiveMatch;
using Alsanor.RoadToGlory.UI.Matches.PostMatch;
using Alsanor.RoadToGlory.UI.Progression;
using Alsanor.RoadToGlory.UI.Simulation;
using Alsanor.RoadToGlory.UI.Simulation.MatchStats;
using Alsanor.RoadToGlory.UI.Simulation.Score;
using Alsanor.RoadToGlory.UI.Transfer;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Commands
{
    public class BindApplicationMediators : Command
    {
        public override void Execute()
        {
            injectionBinder.Bind<IResourcePathResolver>().To<ResourcePathResolver>().ToSingleton();
            injectionBinder.Bind<IViewTypeHelper>().To<ViewTypeHelper>().ToSingleton();
            injectionBinder.Bind<IMediatorCache>().To<MediatorCache>().ToSingleton();
            injectionBinder.Bind<IViewCache>().To<ViewCache>().ToSingleton();
            injectionBinder.Bind<IMediatorFactory>().To<MediatorFactory>().ToSingleton();
            injectionBinder.Bind<IViewManager>().To<ViewManager>().ToSingleton();
            injectionBinder.Bind<ChangeViewTypeInTopBar>().ToSingleton();
            injectionBinder.Bind<IPlayerTrainingTableViewDataSource>().To<PlayerTrainingTableViewDataSource>().ToSingleton();
            injectionBinder.Bind<IProductItemCellProvider>().To<ProductItemCellProvider>();
            injectionBinder.Bind<MediatorMap>().ToValue(new MediatorMap()
                .Map<CardUncoveringView, CardUncoveringMediator>()
                .Map<ClubManagementView, ClubManagementMediator>()
                .Map<CompetitionsView, CompetitionsMediator>()
                .Map<EmblemCustomizationView, EmblemCustomizationMediator>()
                .Map<ExitGameView, ExitGameMediator>()
                .Map<LoadingScreenView, LoadingScreenMediator>()
                .Map<FatalErrorView, FatalErrorMediator>()
                .Map<FeatureTutorialSpeechView, FeatureTutorialSpeechMediator>()
                .Map<FtuePromotionNewspaper, FtuePromotionNewspaperMediator>()
                .Map<HeaderView, HeaderMediator>()
                .Map<JerseyCustomizationView, JerseyCustomizationMediator>()
                .Map<MatchListView, MatchListMediator>()
                .Map<MatchResultView, MatchResultMediator>()
                .Map<MatchSetupView, MatchSetupMediator>()
                .Map<MatchTimelineView, MatchTimelineMediator>()
                .Map<ModalFtueInfo, ModalFtueInfoMediator>()
                .Map<ModalFtueTaskCollect, ModalFtueTaskCollectMediator>()
                .Map<ModalFtueTaskPreview, ModalFtueTaskPreviewMediator>()
                .Map<ModalPurchasePromptView, ModalPurchasePromptMediator>()
                .Map<ModalSimpleMessageView, ModalSimpleMessageMediator>()
                .Map<ModalTeamNameSavedView, ModalTeamNameSavedMediator>()
                .Map<MultiStepTutorialView, MultiStepTutorialMediator>()
                .Map<NavigationView, NavigationMediator>()
                .Map<NoInternetView, NoInternetMediator>()
                .Map<PracticeMatchView, PracticeMatchMediator>()
                .Map<ReleasePlayerConfirmView, ReleasePlayerConfirmMediator>()
                .Map<SponsorSignedView, SponsorSignedMediator>()
                .Map<SponsorsDetailView, SponsorsDetailMediator>()
                .Map<SponsorshipView, SponsorshipMediator>()
                .Map<SquadPlayerDetailView, SquadPlayerDetailMediator>()
                .Map<SquadTacticsView, SquadTacticsMediator>()
                .Map<TacticsSelectView, TacticsSelectMediator>()
                .Map<TeamDrillDetailView, TeamDrillDetailMediator>()
                .Map<TeamDrillExecutionView, TeamDrillExecutionMediator>()
                .Map<TeamDrillView, TeamDrillMediator>()
                .Map<TransferCompareView, TransferCompareMediator>()
                .Map<TransferDetailView, TransferDetailMediator>()
                .Map<TransferFilterView, TransferFilterMediator>()
                .Map<TransferMarketView, TransferMarketMediator>()
                .Map<TransferPremiumDetailView, TransferPremiumDetailMediator>()
                .Map<TransferSquadView, TransferSquadMediator>()
                .Map<UserProfileView, UserProfileMediator>()
                .Map<CheatView, CheatMediator>()
                .Map<DashboardView, DashboardMediator>()
                .Map<IntroVideoView, IntroVideoMediator>()
                .Map<ModalSubmitTeamName, ModalSubmitTeamNameMediator>()
                .Map<LiveMatchView, LiveMatchMediator>()
                .Map<MatchReplayControlsView, MatchReplayControlsMediator>()
                .Map<PostMatchView, PostMatchMediator>()
                .Map<SimulationView, SimulationMediator>()
                .Map<ScoreView, ScoreMediator>()
                .Map<MatchStatsView, MatchStatsMediator>()
                .Map<LeagueView, LeagueMediator>()
                .Map<CupView, CupMediator>()
                .Map<PlayerPurchaseConfirmView, PlayerPurchaseConfirmMediator>()
                .Map<TransferBiddingRules, TransferBiddingRulesMediator>()
                .Map<SeasonProgressionView, SeasonProgressionMediator>()
                .Map<CompetitionRulesView, CompetitionRulesMediator>()
                .Map<LeagueTiersInfoView, LeagueTiersInfoMediator>()
                .Map<CardTrainingView, CardTrainingMediator>()
                .Map<CardTrainingPlayerView, CardTrainingPlayerMediator>()
                .Map<SpecialAbilityInformationView, SpecialAbilityInformationMediator>()
                .Map<FtuePromotionContractView, FtuePromotionContractMediator>()
                .Map<NotificationBannerView, NotificationBannerMediator>()
                .Map<TaskHeaderView, TaskHeaderMediator>()
                .Map<ShopView, ShopMediator>()
                .Map<AppRatingView, AppRatingMediator>()
                .Map<GameStoppedView, GameStoppedMediator>()
                .Map<ForcedUpdateView, ForcedUpdateMediator>()
                .Map<SettingsView, SettingsMediator>());
        }
    }
}
