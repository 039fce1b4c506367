/*
 * Keeps the dashboard screen in step with schedule, merchandise, league, sponsor and live-match
 * state. On appear it subscribes its handlers and runs a full refresh. On disappear it
 * unsubscribes the same handlers. Most events lead into UpdateDashboard, which redraws the cup
 * state, logo, merchandise, sponsors, league tier, the match box and the recent-form icons. The
 * match shown comes from the live-match observer while a live match is active, and otherwise from
 * the next upcoming scheduled match. The merchandise and sponsor panels each switch between their
 * values and a message giving the number of matches left until the feature unlocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.LiveMatch;
using Alsanor.RoadToGlory.Manager;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI.Util;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using Alsanor.Services.ErrorAnalytics;
using Alsanor.Strange.Mediators;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI.Dashboard
{
    public class DashboardMediator : Mediator<DashboardView>
    {
        // ===========================================
        // Injections
        // ===========================================
        [Inject]
        public ScheduleChangedSignal ScheduleChanged { get; set; }

        [Inject]
        public IMatchScheduleFacade ScheduleFacade { get; set; }

        [Inject]
        public IAssetsCache Cache { get; set; }

        [Inject]
        public IMerchandiseManager MerchandiseManager { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public IEmblemDataModel EmblemDataModel { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        [Inject]
        public ILeagueModel LeagueModel { get; set; }

        [Inject]
        public ISponsorService SponsorService { get; set; }

        [Inject]
        public ISponsorModel SponsorModel { get; set; }

        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public ILiveMatchObserverFacade LiveMatchObserver { get; set; }

        [Inject]
        public ICupsModel CupsModel { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        [Inject]
        public IMatchListTableCellRenderer MatchListTableCellRenderer { get; set; }

        [Inject]
        public IBigNumbersUtil BigNumbersUtil { get; set; }

        [Inject]
        public ICupLocalizationHelper CupLocalizationHelper { get; set; }

        [Inject]
        public ILeagueTiersModel LeagueTiersModel { get; set; }

        [Inject]
        public ILocalizationHelper LocalizationHelper { get; set; }

        [Inject]
        public ShowMatchSignal ShowMatchSignal { get; set; }

        // ===========================================
        // Properties
        // ===========================================
        private MatchSchedule MatchSchedule
        {
            // Re-evaluated on every read, so each access queries the observer and possibly the
            // provider again. An active live match always takes priority over the next upcoming
            // one.
            get
            {
                if (LiveMatchObserver.Get().HasActiveLiveMatch())
                {
                    return LiveMatchObserver.Get().ActiveLiveMatchSchedule;
                }
                else
                {
                    return ScheduleFacade.MatchProvider.GetNextUpcomingMatch();
                }
            }
        }

        // ===========================================
        // Methods
        // ===========================================
        public override void OnBackButtonClicked()
        {
            // The back button on the dashboard does not navigate away. It opens the exit-game
            // popup instead.
            ViewManager.OpenView(Alsanor.RoadToGlory.View.ViewType.exit_game);
        }

        /// <summary>
        /// Sets fixed header and button texts. The same collect key labels both the merchandise and
        /// the sponsor buttons. The champions cup label and the inbox message are set to fixed
        /// texts here and are not changed anywhere else in this class.
        /// </summary>
        public override void UpdateLocalization()
        {
            view.collectedButtonLabel.text = localization.GetText("dashboard_merchandise_collect");
            view.leagueHeader.text = localization.GetText("dashboard_competitionbar_leaguename");
            view.nationalCupHeader.text = localization.GetText("dashboard_competitionbar_cupname_cup");
            view.championsCupHeader.text = localization.GetText("dashboard_competitionbar_champions_name");
            view.formHeader.text = localization.GetText("dashboard_form");
            view.inboxHeader.text = localization.GetText("dashboard_inbox_header");
            view.merchandiseHeader.text = localization.GetText("dashboard_merchandise_header");
            view.inboxButtonLabel.text = localization.GetText("dashboard_inbox_checkinbox");
            view.sponsorHeader.text = localization.GetText("dashboard_sponsor_header");
            view.collectSponsorButtonLabel.text = localization.GetText("dashboard_merchandise_collect");
            view.championsCupLabel.text = localization.GetText("coming_soon");
            view.newMessages.text = localization.GetText("dashboard_inbox_nonewmessages");
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            // Listeners are attached before the first refresh. Events raised during or after
            // initialization therefore reach the handlers.
            AddListeners();
            InitializeDashboard();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            RemoveListeners();
        }

        /// <summary>
        /// Every subscription here has a matching removal in RemoveListeners. Both run on each
        /// appear and disappear, so an unmatched add would leave a handler attached after the view
        /// closes and fire it twice after reopening.
        /// </summary>
        private void AddListeners()
        {
            ScheduleChanged.AddListener(UpdateDashboard);
            ScheduleFacade.OnProviderChanged += MatchProviderChanged;
            MerchandiseManager.OnMerchandiseSalesChanged += UpdateMerchandiseSales;
            LeagueModel.OnLeagueTableChanged += UpdateLeaguePosition;
            SponsorModel.OnSignedSponsorsDidChange += UpdateCollectableSponsors;
            view.matchBox.OnCellClick += HandleMatchButtonClicked;
            view.collectedButton.onClick.AddListener(OnCollectMerchandise);
            view.collectSponsorButton.onClick.AddListener(OnCollectSponsor);
            LiveMatchObserver.Get().OnLiveMatchEnded += HandleLiveMatchEnded;
            LiveMatchObserver.Get().OnLiveMatchStarted += HandleLiveMatchStarted;
        }

        private void RemoveListeners()
        {
            ScheduleChanged.RemoveListener(UpdateDashboard);
            ScheduleFacade.OnProviderChanged -= MatchProviderChanged;
            MerchandiseManager.OnMerchandiseSalesChanged -= UpdateMerchandiseSales;
            LeagueModel.OnLeagueTableChanged -= UpdateLeaguePosition;
            SponsorModel.OnSignedSponsorsDidChange -= UpdateCollectableSponsors;
            view.matchBox.OnCellClick -= HandleMatchButtonClicked;
            view.collectedButton.onClick.RemoveListener(OnCollectMerchandise);
            view.collectSponsorButton.onClick.RemoveListener(OnCollectSponsor);
            LiveMatchObserver.Get().OnLiveMatchEnded -= HandleLiveMatchEnded;
            LiveMatchObserver.Get().OnLiveMatchStarted -= HandleLiveMatchStarted;
        }

        private void InitializeDashboard()
        {
            // UpdateLeaguePosition is called separately because UpdateDashboard does not set the
            // league position. Otherwise it only changes when the league table changes.
            DispatchViewTypeChange(ViewType.dashboard);
            UpdateDashboard();
            HideNonFTUEElements();
            UpdateLeaguePosition();
        }

        private void HideNonFTUEElements()
        {
            // The flag is negated. While the user is in FTUE, the view hides the league tier and
            // form containers.
            view.UpdateNonFTUEElementVisibility(!UserController.IsFTUE());
        }

        /// <summary>
        /// Adapter for the provider-changed event. A new provider can return a different schedule,
        /// so a full refresh is needed.
        /// </summary>
        private void MatchProviderChanged()
        {
            UpdateDashboard();
        }

        /// <summary>
        /// RenderMatchBox passes the current match to the renderer even when it is null.
        /// SetupMatchView renders the schedule and form icons only when a match exists.
        /// </summary>
        private void UpdateDashboard()
        {
            UpdateCupState();
            UpdateTeamLogo();
            UpdateMerchandiseSales();
            UpdateCollectableSponsors();
            UpdateLeagueLevel();
            RenderMatchBox();
            SetupMatchView();
        }

        private void UpdateLeagueLevel()
        {
            // The raw league level is mapped twice. It goes once to a tier that selects the
            // localized tier name, and once to the progress within that tier that is shown as a
            // number.
            int leagueTier = LeagueTiersModel.GetTierForLeagueLevel(UserController.LeagueLevel);
            view.LeagueTierLabel.text = LocalizationService.GetText(LocalizationHelper.GetTextForLeagueTier(leagueTier));
            view.LeagueTierNumberLabel.text = LeagueTiersModel.GetTierProgressForLeagueLevel(UserController.LeagueLevel).ToString();
        }

        private void UpdateCupState()
        {
            // When the dashboard object is inactive in the hierarchy, this logs a warning and
            // returns. The previous cup text and colours stay as they were.
            if (!view.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("UpdateCupState is called when view is inactive: " + view);
                return;
            }

            view.nationalCupHeader.text = LocalizationService.GetText("cup_header");
            view.nationalCupLabel.text = CupLocalizationHelper.GetLocalizedCupState();

            // White marks cup participation and gray marks non-participation. The same colour is
            // applied to the icon, label and header so they match.
            Color iconColor = CupsModel.IsUserParticipatingCup ? Color.white : Color.gray;
            view.nationalCupIcon.color = iconColor;
            view.nationalCupLabel.color = iconColor;
            view.nationalCupHeader.color = iconColor;
        }

        private void UpdateTeamLogo()
        {
            view.bigLogo.sprite = EmblemDataModel.GetUserEmblem();
        }

        private void UpdateMerchandiseSales()
        {
            // Same inactive guard as UpdateCupState. This method is also called directly by the
            // merchandise-sales event.
            if (!view.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("UpdateMerchandiseSales is called when view is inactive: " + view);
                return;
            }
            bool isLocked = TaskManager.HasFeatureLock(TaskLockType.merchandising);
            // The lock state is applied first so that only the matching widget, either the amount
            // or the lock label, is visible before its text is set.
            LockMerchandise(isLocked);

            if (!isLocked)
            {
                // Shows the collected amount against the maximum, each passed through the
                // humanizer, joined by " / ".
                view.collectedCash.text = BigNumbersUtil.Humanize(MerchandiseManager.merchandiseSales) + " / " + BigNumbersUtil.Humanize(MerchandiseManager.MaxMerchandiseSales);
            }
            else
            {
                int matchesNeeded = TaskManager.MatchesUntilFeatureUnlock(TaskLockType.merchandising);
                // Both the singular and the plural key are passed with the count, so the
                // localization service can choose the form for the number of matches still needed.
                var replacement = new LocalizationSingularPlural("nav_lock_s", "nav_lock_p");
                var message = localization.GetText(replacement, matchesNeeded);
                view.MerchandiseFeatureLockLabel.text = message;
            }
        }

        /// <summary>
        /// Shows the merchandise widgets and hides the lock label when unlocked, and does the
        /// reverse when locked. Any exception is caught and reported through TrackMerchandiseError,
        /// so it does not propagate from here.
        /// </summary>
        private void LockMerchandise(bool locked)
        {
            try
            {
                view.merchandiseContainer.gameObject.SetActive(!locked);
                view.collectedButton.interactable = !locked;
                view.collectedCashTransform.gameObject.SetActive(!locked);
                view.MerchandiseImage.gameObject.SetActive(!locked);
                view.MerchandiseFeatureLockLabel.gameObject.SetActive(locked);
            }
            catch (Exception)
            {
                TrackMerchandiseError();
            }
        }

        private void TrackMerchandiseError()
        {
            // A null view ends the checks, because every later check dereferences view. The
            // remaining checks log each missing reference one by one. Unity's overloaded equality
            // also reports destroyed objects as null.
            if (view == null)
            {
                Log.Error("DashboardMediator::LockMerchandise -> view is null");
                return;
            }

            if (view.merchandiseContainer == null || view.merchandiseContainer.gameObject == null)
            {
                Log.Error("DashboardMediator::LockMerchandise -> view.merchandiseContainer is null");
            }
            if (view.collectedButton == null)
            {
                Log.Error("DashboardMediator::LockMerchandise -> view.collectedButton is null");
            }
            if (view.collectedCashTransform == null || view.collectedCashTransform.gameObject == null)
            {
                Log.Error("DashboardMediator::LockMerchandise -> view.collectedCashTransform is null");
            }
            if (view.MerchandiseImage == null || view.MerchandiseImage.gameObject == null)
            {
                Log.Error("DashboardMediator::LockMerchandise -> view.MerchandiseImage is null");
            }
            if (view.MerchandiseFeatureLockLabel == null || view.MerchandiseFeatureLockLabel.gameObject == null)
            {
                Log.Error("DashboardMediator::LockMerchandise -> view.MerchandiseFeatureLockLabel is null");
            }
        }

        /// <summary>
        /// The ended schedule is ignored. A full refresh re-reads MatchSchedule, which then
        /// reflects whatever the observer reports at that moment.
        /// </summary>
        private void HandleLiveMatchEnded(MatchSchedule matchSchedule)
        {
            UpdateDashboard();
        }

        private void HandleLiveMatchStarted()
        {
            UpdateDashboard();
        }

        private void RenderMatchBox()
        {
            // The property is read once into a local, because each read re-queries the observer
            // and the provider.
            MatchSchedule match = MatchSchedule;
            MatchListTableCellRenderer.Render(match, view.matchBox);
        }

        private void UpdateLeaguePosition()
        {
            view.leagueLabel.text = LeagueModel.GetLocalizedPositionInLeague();
        }

        private void SetupMatchView()
        {
            // defensive programming
            if (MatchSchedule != null)
            {
                // Runs only when a match exists. A dashboard with no current match therefore keeps
                // its previous form icons.
                RenderMatchSchedule();
                RenderLastMatchesForm();
            }
        }

        private void HandleMatchButtonClicked(TableViewCell cell)
        {
            // The cast assumes matchBox only raises clicks with MatchListTableCell instances. Any
            // other cell type throws InvalidCastException.
            MatchListTableCell matchListTableCell = (MatchListTableCell)cell;
            ShowMatchSignal.Dispatch(matchListTableCell.MatchSchedule);
        }

        private void RenderMatchSchedule()
        {
            if (MatchSchedule != null)
            {
                MatchListTableCellRenderer.Render(MatchSchedule, view.matchBox);
            }
        }

        private void RenderLastMatchesForm()
        {
            // The fetch is capped at the number of icons, and Reverse puts the list in the
            // opposite order of GetPastMatchesExcludingPractice. Example: with 5 icons and 3
            // matches, icons 0 to 2 are filled in that order and icons 3 and 4 are hidden.
            List<MatchSchedule> matches = GetPastMatchesExcludingPractice(view.formIconList.Length);
            matches.Reverse();

            for (int i = 0; i < view.formIconList.Length; i++)
            {
                // Explicit disable necessary because if we scroll to the FTUE match,
                // the views will be enabled normally as there is no previous match result.
                if (i < matches.Count)
                {
                    view.formIconList[i].gameObject.SetActive(true);
                    Sprite sprite = null;

                    // A played match that has not been viewed shows the not-watched icon instead
                    // of revealing its result.
                    if (matches[i].isViewed)
                    {
                        MatchResult result = matches[i].result;

                        if (result.Equals(MatchResult.PlayerWon))
                        {
                            sprite = Cache.GetSpriteByName("icon_win");
                        }
                        else if (result.Equals(MatchResult.PlayerLost))
                        {
                            sprite = Cache.GetSpriteByName("icon_loss");
                        }
                        else
                        {
                            // Any result other than a player win or loss falls through to the draw
                            // icon.
                            sprite = Cache.GetSpriteByName("icon_draw");
                        }
                    }
                    else
                    {
                        sprite = Cache.GetSpriteByName("icon_match-not-watched");
                    }

                    view.formIconList[i].sprite = sprite;
                }
                else
                {
                    view.formIconList[i].gameObject.SetActive(false);
                }
            }
        }

        private List<MatchSchedule> GetPastMatchesExcludingPractice(int count = 0)
        {
            // Keeps only non-practice matches that are played and dated before the current time.
            // It then reverses the provider's order, so Take picks from the end of the provider's
            // list.
            List<MatchSchedule> schedules = ScheduleFacade.MatchProvider.GetSchedules();
            IEnumerable<MatchSchedule> matches = schedules
                    .Where(m => !m.CompetitionType.IsPractice()
                    && m.isPlayed
                    && m.matchDate < TimeUtil.CurrentTime)
                .Reverse();

            // A count of zero or less returns every qualifying match. Example: with 10 qualifying
            // matches and count 5, this returns the last 5 in provider order, reversed.
            return count <= 0 ? matches.ToList() : matches.Take(count).ToList();
        }

        /// <summary>
        /// Same lock pattern as the merchandise panel, but without the inactive-view guard and
        /// without exception handling.
        /// </summary>
        private void UpdateCollectableSponsors()
        {
            bool isLocked = TaskManager.HasFeatureLock(TaskLockType.sponsorships);
            LockSponsors(isLocked);

            if (!isLocked)
            {
                int collectableTokens = SponsorModel.GetCollectableOfType(EconomyType.tokens);
                int collectableCoins = SponsorModel.GetCollectableOfType(EconomyType.coins);
                // The view shows only the currency rows with a positive amount and enables the
                // collect button if either amount is positive.
                view.UpdateCollectables(collectableTokens, collectableCoins);
            }
            else
            {
                int matchesNeeded = TaskManager.MatchesUntilFeatureUnlock(TaskLockType.sponsorships);
                var replacement = new LocalizationSingularPlural("nav_lock_s", "nav_lock_p");
                var message = localization.GetText(replacement, matchesNeeded);
                view.SponsorFeatureLockLabel.text = message;
            }
        }

        private void LockSponsors(bool locked)
        {
            view.sponsorContainer.gameObject.SetActive(!locked);
            view.collectableTokensTransform.gameObject.SetActive(!locked);
            view.collectableCoinsTransform.gameObject.SetActive(!locked);
            view.collectSponsorButton.interactable = !locked;
            view.SponsorshipImage.gameObject.SetActive(!locked);
            view.SponsorFeatureLockLabel.gameObject.SetActive(locked);
        }

        private void OnCollectMerchandise()
        {
            // Nothing is refreshed here. The panel changes only if the manager raises
            // OnMerchandiseSalesChanged.
            MerchandiseManager.CollectMerchandiseSales();
        }

        private void OnCollectSponsor()
        {
            // On success the sponsor panel is refreshed through the callback. The error callback
            // is empty, so a failed collection leaves the display unchanged.
            SponsorService.CollectSponsor(UpdateCollectableSponsors, error => { });
        }
    }
}
