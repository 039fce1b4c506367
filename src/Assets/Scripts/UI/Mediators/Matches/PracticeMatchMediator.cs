/*
 * Lets the user pick and schedule one of three practice matches: local, national or international.
 * On appear it wires the cancel button and tracks an open event. On render it asks the practice
 * match service for candidates; only when they arrive does it wire the schedule button and the
 * toggles, show the local match and render the cooldown times. Each toggle change calls
 * ShowMatchByContract, which stores the selected type and refills teams, ratings, profile buttons,
 * inflated rewards and tier-sized icons from that type's candidate. Scheduling sends the selected
 * type to the service and, on success, closes the popup and opens a success modal.
 * OnViewWillDisappear removes the listeners added here.
 */
using System;
using strange.extensions.mediation.impl;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.View;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.Economy;

namespace Alsanor.RoadToGlory.Mediators {
    public class PracticeMatchMediator : Mediator<PracticeMatchView> {

        [Inject]
        public IEmblemDataModel EmblemDataModel { get; set; }

        [Inject]
        public IPracticeMatchService practiceMatchService { get; set; }

        [Inject]
        public IUserController userController { get; set; }

        [Inject]
        public ITimeUtil timeUtil { get; set; }

        [Inject]
        public ITrackingService trackingService { get; set; }

        [Inject]
        public IContractsModel contractsModel { get; set; }

        [Inject]
        public IAssetsCache AssetsCache { get; set; }

        [Inject]
        public IAssetNameHelper AssetNameHelper { get; set; }

        [Inject]
        public IStarRatingRenderer StarRatingRenderer { get; set; }

        [Inject]
        public LoadPracticeUserProfileSignal LoadPracticeUserProfileSignal { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public Teams.IUserTeam UserTeam { get; set; }

        [Inject]
        public global::Assets.Sources.Util.IInflationCalculator InflationCalculator { get; set; }

        /// <summary>
        /// The type whose candidate is on screen; the schedule and profile handlers read it to find
        /// the match again.
        /// </summary>
        private CompetitionType selectedContractType;
        /// <summary>
        /// Null until the service callback; the schedule button and toggles are wired only after it
        /// is set, so their handlers can use it.
        /// </summary>
        private PracticeMatchCandidatesVO _practiceMatchCandidates;

        public override MediatorType MediatorType {
            get {
                return MediatorType.Popup;
            }
        }

        public override void OnViewWillAppear () {
            base.OnViewWillAppear ();
            this.view.cancelButton.onClick.AddListener (this.OnCancelClick);
            this.trackingService.TrackEvent("practice_match_open", null);
        }

        public override void OnViewRendered () {

            // A failure only logs a warning, and the toggles and schedule button stay unwired, so
            // only cancel responds.
            this.practiceMatchService.GetPracticeMatchCandidates(this.OnLoadedPracticeMatchCandidates, (Exception error) =>
            {
                Debug.LogWarning ("FAILED TO GET PRACTICE MATCH CANDIDATES" + error);
            });
        }

        public override void UpdateLocalization() {

            this.view.localMatchLabel.text          = this.localization.GetText("match_practice_local");
            this.view.nationalMatchLabel.text       = this.localization.GetText("match_practice_national");
            this.view.internationalMatchLabel.text  = this.localization.GetText("match_practice_international");

            this.view.localMatchStartingInLabel.text  = this.localization.GetText("match_practice_starting_in");
            this.view.nationalMatchStartingInLabel.text   = this.localization.GetText("match_practice_starting_in");
            this.view.internationalMatchStartingInLabel.text = this.localization.GetText("match_practice_starting_in");
            
            this.view.headerLabel.text = this.localization.GetText("match_practice_header");
            this.view.scheduleButtonLabel.text = this.localization.GetText("match_practice_schedule");
            this.view.cancelButtonLabel.text = this.localization.GetText("button_cancel");
        }

        /// <summary>
        /// The candidates are stored first because the listeners, the initial display and the later
        /// handlers all read them.
        /// </summary>
        private void OnLoadedPracticeMatchCandidates(PracticeMatchCandidatesVO practiceMatchCandidates) {

            this._practiceMatchCandidates = practiceMatchCandidates;         
            this.AddListeners();
            this.InitWithPracticeLocal();
            this.RenderScheduleTimes();
        }

        private void AddListeners() {

            this.view.scheduleButton.onClick.AddListener(this.OnScheduleClick);

            // The bool is ignored, so a toggle turning off also shows that toggle's match.
            this.view.localMatchToggle.onValueChanged.AddListener(delegate(bool arg0)
            {
                this.ShowMatchByContract(CompetitionType.practice_local);
            });

            this.view.nationalMatchToggle.onValueChanged.AddListener(delegate(bool arg0)
            {
                this.ShowMatchByContract(CompetitionType.practice_national);
            });

            this.view.internationalMatchToggle.onValueChanged.AddListener(delegate(bool arg0)
            {
                this.ShowMatchByContract(CompetitionType.practice_international);
            });
        }

        private void InitWithPracticeLocal() {

            this.ShowMatchByContract(CompetitionType.practice_local);
            // If the local toggle was off, this fires its listener, which shows the local match a
            // second time.
            this.view.localMatchToggle.isOn = true;
        }

        private void ShowMatchByContract(CompetitionType contractType) {

            this.selectedContractType   = contractType;
            var practiceMatch           = this._practiceMatchCandidates.GetPracticeMatchByContract(contractType);

            // The away side is the candidate opponent; the home side is always the user's name and
            // emblem.
            this.view.awayTeam.Setup(practiceMatch.teamName, this.EmblemDataModel.GetEmblem( practiceMatch.CustomizationData.EmblemId ) );
            this.view.homeTeam.Setup(this.userController.userName, this.EmblemDataModel.GetUserEmblem());

            StarRatingRenderer.Render(view.homeRating, UserTeam.ActivePlayerData(), true);
            StarRatingRenderer.Render(view.awayRating, practiceMatch.Rating, true);

            // This method runs on every toggle change, so old handlers are cleared first;
            // otherwise each switch would add another handler to both buttons.
            this.view.homeProfileButton.onClick.RemoveAllListeners();
            this.view.awayProfileButton.onClick.RemoveAllListeners();
            this.view.homeProfileButton.onClick.AddListener(() =>
            {
                HandleProfileButtonClicked(this.userController.userID);
            });
            this.view.awayProfileButton.onClick.AddListener(() =>
            {
                // Only the team id from this candidate is passed; HandleProfileButtonClicked
                // compares it with the user id and then looks the match up again by selected type.
                HandleProfileButtonClicked(practiceMatch.teamId);
            });



            // The key is built from the enum name, e.g. practice_national gives
            // "match_practice_national".
            this.view.matchNameLabel.text = this.localization.GetText("match_" + contractType.ToString());

            // Shown amounts are the inflated rewards; the cards label shows how many cards there
            // are.
            var inflatedRewards = InflationCalculator.GetInflatedRewards (practiceMatch.Rewards);
            this.view.cashRewardLabel.text    = inflatedRewards.Coins.ToString();
            this.view.cardsRewardLabel.text   = inflatedRewards.Cards.Count.ToString();
            this.view.tokenRewardLabel.text   = inflatedRewards.Tokens.ToString();

            // Icon size grows with the tier: local 1, national 2, international 3, and 1 for any
            // other type.
            int sizeType = 1;
            switch (contractType)
            {
                case CompetitionType.practice_local:
                    sizeType = 1;
                    break;
                case CompetitionType.practice_national:
                    sizeType = 2;
                    break;
                case CompetitionType.practice_international:
                    sizeType = 3;
                    break;
            }

            this.view.cashRewardIcon.sprite = this.AssetsCache.GetSpriteByName(AssetNameHelper.GetEconomyIconBySize(EconomyType.coins, sizeType));
            this.view.cardsRewardIcon.sprite  =  this.AssetsCache.GetSpriteByName(AssetNameHelper.GetEconomyIconBySize(EconomyType.training_cards, sizeType));
            this.view.tokenRewardIcon.sprite = this.AssetsCache.GetSpriteByName(AssetNameHelper.GetEconomyIconBySize(EconomyType.tokens, sizeType));
        }

        public override void OnViewWillDisappear () {
            base.OnViewWillDisappear ();

            // Each listener added by this mediator is removed, including the toggle lambdas, which
            // can only be cleared with RemoveAllListeners.
            this.view.cancelButton.onClick.RemoveListener (this.OnCancelClick);
            this.view.scheduleButton.onClick.RemoveListener(this.OnScheduleClick);
            this.view.localMatchToggle.onValueChanged.RemoveAllListeners();
            this.view.nationalMatchToggle.onValueChanged.RemoveAllListeners();
            this.view.internationalMatchToggle.onValueChanged.RemoveAllListeners();

            this.view.homeProfileButton.onClick.RemoveAllListeners();
            this.view.awayProfileButton.onClick.RemoveAllListeners();

        }

        private void OnScheduleClick() {

            // The match to schedule is the candidate of the currently selected type; the service
            // receives that candidate's contract type.
            var match = this._practiceMatchCandidates.GetPracticeMatchByContract(this.selectedContractType);


            this.practiceMatchService.SetPracticeMatch(match.contractType, this.OnPracticeMatchSet, (Exception error) =>
            {
                Debug.LogWarning ("FAILED TO SET PRACTICE MATCH" + error);
            });
        }

        private void OnPracticeMatchSet(DateTime date) {

            this.ViewManager.CloseView(this, null, View.CloseType.Ok);
            // The success text joins the localized match name with fixed English words, e.g.
            // "<name> MATCH SCHEDULED".
            string successMessage = String.Format("{0} MATCH SCHEDULED", this.localization.GetText("match_" + this.selectedContractType.ToString()));
            this.ViewManager.OpenView(ViewType.modal_success, successMessage);
        }

        private void OnCancelClick() {
            ViewManager.CloseView (this, null, View.CloseType.Cancel);
        }

        private void HandleProfileButtonClicked(string teamId)
        {
            // Tapping the user's own side does nothing.
            if (teamId == this.userController.userID)
            {
                return;
            }

            var match = this._practiceMatchCandidates.GetPracticeMatchByContract(this.selectedContractType);

            // The profile request uses the selected candidate's match id, not the team id passed
            // in.
            this.LoadPracticeUserProfileSignal.Dispatch(match.matchId,
                OnLoadProfile, OnError);
        }

        private void OnLoadProfile(UserProfilesVO profile) {
         
            this.ViewManager.OpenView(ViewType.user_profile, profile);
        }

        private void OnError(Exception error) {
         
            this.ViewManager.OpenView(ViewType.modal_failure, error.Message);
        }


        /// <summary>
        /// Over 59 total minutes uses the hours format with the TimeSpan Hours part: 3599 s is
        /// 59.98 minutes, so it gets the hours format with 0. Shorter times use the minutes format
        /// with TotalMinutes: 3540 s is exactly 59, which is not over 59, so it shows 59.
        /// </summary>
        private string RenderTime(int timeInSeconds) {

            TimeSpan time = TimeSpan.FromSeconds(timeInSeconds);

            if (time.TotalMinutes > 59) {

                return string.Format(this.localization.GetText("match_practice_time_format_hours"), time.Hours);
            }

            return string.Format(this.localization.GetText("match_practice_time_format_minutes"), time.TotalMinutes);

        }

        private void RenderScheduleTimes() {

            // Each tier's label shows the coolDown of that tier's contract, read as seconds.
            this.view.localMatchDateLabel.text        = this.RenderTime(this.contractsModel.GetContractForType(CompetitionType.practice_local).coolDown);
            this.view.nationalMatchDateLabel.text     = this.RenderTime(this.contractsModel.GetContractForType(CompetitionType.practice_national).coolDown);
            this.view.internationalMatchDateLabel.text= this.RenderTime(this.contractsModel.GetContractForType(CompetitionType.practice_international).coolDown);
        }
    }
}
