/*
 * Drives the team drill screen. On load, it builds one pooled option cell per drill type, and
 * clicking a cell opens the drill detail view. While the view is shown, it listens to the training
 * manager's cooldown events. Whenever a drill is unavailable, it registers with the tick engine so
 * that Tick refreshes the radial timer, the remaining-time label and the skip cost; once a drill
 * is available, it unregisters and hides that panel. Skipping either spends tokens through a
 * signal or opens a purchase prompt, and disappearing removes every subscription and tick.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
    public class TeamDrillMediator : Mediator<TeamDrillView>, ITickable
    {
        [Inject]
        public ITrainingManager TrainingManager { get; set; }

        [Inject]
        public SendSkipDrillSignal SkipDrillSignal { get; set; }

        [Inject]
        public IEconomyModel EconomyModel { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public IAssetNameHelper AssetNameHelper { get; set; }

        [Inject]
        public IAssetsCache AssetsCache { get; set; }

        [Inject]
        public ITickEngine TickEngine { get; set; }

        [Inject]
        public IAssetPool AssetPool { get; set; }

        [Inject]
        public ILocalizationHelper LocalizationHelper { get; set; }

        [Inject]
        public IPlayerPositionRenderer PlayerPositionRenderer { get; set; }

        [Inject]
        public IDrillModel DrillModel { get; set; }

        [Inject]
        public IPromptUtil PromptUtil { get; set; }

        public override void OnViewDidLoad()
        {
            // Runs once per view load and creates the four option cells in this order.
            AddDrillCellOptionButtons(DrillType.generic, DrillType.center, DrillType.defensive, DrillType.offensive);
        }


        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            DispatchViewTypeChange(ViewType.team_drills);
            // The handlers subscribed here are removed in OnViewWillDisappear; these pairs have to
            // stay matched, or a hidden view keeps receiving events.
            TrainingManager.OnDrillCooldownDidChange += HandleOnDrillCooldownDidChange;
            TrainingManager.OnDrillBecomesAvailable += HandleOnDrillBecomesAvailable;
            // Sets up the timeout panel right away rather than waiting for a cooldown event.
            UpdateDrillAvailability();
            view.SkipTimeButton.OnConfirmClicked += OnSkipTimer;

            TrackingService.TrackEvent("drill_open", null);
            view.SkipTimeButton.Configure(localization.GetText("button_skip"), AssetsCache.GetSpriteByName(AssetNameHelper.GetEconomyIconName (EconomyType.tokens)));

            // The blocker over the task banner is shown only while IsFTUE reports true.
            view.BlockerForTaskBanner.gameObject.SetActive(UserController.IsFTUE());
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            TrainingManager.OnDrillCooldownDidChange -= HandleOnDrillCooldownDidChange;
            TrainingManager.OnDrillBecomesAvailable -= HandleOnDrillBecomesAvailable;
            view.SkipTimeButton.OnConfirmClicked -= OnSkipTimer;
            // Stops the tick-driven progress refresh that UpdateDrillAvailability started.
            TickEngine.RemoveAll ( this );
        }

        public override void UpdateLocalization()
        {
            view.HeaderLabel.text = localization.GetText("teamdrill_title_text");
            view.SubHeaderLabel.text = localization.GetText("teamdrill_title_subtext");
            view.TeamRestingLabel.text = localization.GetText("teamdrill_resting");
        }

        void AddDrillCellOptionButtons(params DrillType[] drillTypes)
        {
            foreach (var drillType in drillTypes)
            {
                // Cells come from the asset pool and are reparented under the vertical list with
                // SetParentAndReset.
                DrillOptionButtonCell drillButton = AssetPool.GetFromPool<DrillOptionButtonCell>("Training/Drills/DrillOptionButtonCell");
                drillButton.GetComponent<RectTransform>().SetParentAndReset(view.DrillOptionButtonsVerticalList.transform);

                drillButton.DrillType = drillType;
                drillButton.DrillTypeLabel.text = LocalizationHelper.GetTextForDrillType(drillType, false);
                drillButton.DrillTypeIcon.sprite = AssetsCache.GetSpriteByName(AssetNameHelper.GetIconForDrillType(drillType));
                PlayerPositionRenderer.RenderPlayerPositionsList(drillButton.AffectedPlayerPositionsHorizontalList.transform, DrillModel.GetAffectedPlayersForDrill(drillType));
                // HandleDrillClick reads DrillType back from the clicked cell, so each cell opens
                // the detail view for its own drill.
                drillButton.OnCellClick += HandleDrillClick;
            }
        }

        void UpdateDrillAvailability()
        {
            // If a drill is available, ticking stops and the skip panel is hidden. Otherwise, the
            // mediator registers with the tick engine (interval argument 1f, repeat flag true) and
            // fills the panel immediately rather than after the first tick.
            if (TrainingManager.IsDrillAvailable())
            {
                TickEngine.RemoveAll ( this );
                view.SkipTimeoutContainer.gameObject.SetActive(false);
            }
            else
            {
                TickEngine.Add(this, 1f, true);
                view.SkipTimeoutContainer.gameObject.SetActive(true);
                UpdateRemainingProgress();
            }
        }

        void UpdateRemainingProgress()
        {
            var secondsUntilDrillIsAvailable = TrainingManager.SecondsUntilDrillIsAvailable();
            var drillTimeout = (float)Constants.DRILL_TIMEOUT;

            // Fraction of the cooldown still left; for example, 900 seconds left of a 3600-second
            // DRILL_TIMEOUT gives a fill of 0.25. The casts keep this a float division.
            float secondsRemaining = (float)secondsUntilDrillIsAvailable / drillTimeout;
            // Failures while updating the view or while reading the cost and time are caught and
            // logged as warnings instead of propagating out of the tick.
            try
            {
                view.RemainingTimeRadialImage.fillAmount = secondsRemaining;
                view.SkipTimeButton.SetCost(TrainingManager.TokenCostToSkipCooldown().ToString());
                view.RemainingTimeLabel.text = TrainingManager.RemainingFormattedDrillTime();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning(string.Format("UpdateRemainingProgress threw an exception, {0} \n {1}",e.Message, e.StackTrace));
            }
        }

        /// <summary>
        /// Called by the tick engine while registered; it only refreshes progress, because
        /// availability changes arrive through the manager's events.
        /// </summary>
        public void Tick(float delta, float totalDuration)
        {
            UpdateRemainingProgress();
        }

        void HandleOnDrillCooldownDidChange()
        {
            UpdateDrillAvailability();
        }

        void HandleOnDrillBecomesAvailable()
        {
            UpdateDrillAvailability();
        }

        /// <summary>
        /// If the tokens for the current skip cost can be spent, dispatches the skip signal and
        /// re-evaluates availability right away; otherwise, opens the token purchase prompt for the
        /// drill speed-up.
        /// </summary>
        public void OnSkipTimer()
        {
            if (EconomyModel.CanSpendToken(TrainingManager.TokenCostToSkipCooldown()))
            {
                SkipDrillSignal.Dispatch();
                UpdateDrillAvailability();
            }
            else
            {
                PromptUtil.ShowPurchasePrompt(EconomyType.tokens, InsufficientFundsType.speed_up_drill, null);
            }
        }

        /// <summary>
        /// Only cells built in AddDrillCellOptionButtons subscribe here, so the cast yields a
        /// DrillOptionButtonCell whose DrillType is passed to the detail view.
        /// </summary>
        void HandleDrillClick ( TableViewCell drillButton )
        {
            DrillOptionButtonCell button = drillButton as DrillOptionButtonCell;
            ViewManager.OpenView ( ViewType.team_drills_detail, button.DrillType );
        }
    }
}
