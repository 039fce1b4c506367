/*
 * Releases (sells) a player from the user's team through a two-step backend exchange. It refuses
 * when the team is at or under the minimum size and reports starting_lineup through the injected
 * Failed callback. Otherwise it fetches the player's selling value, shows a confirmation view with
 * that value and sends the sell request only on Ok. On success it parses the returned game state
 * and shows a success modal, and any backend error reports backend_declined. Each step is tracked,
 * and the command stays retained from the first request until one of these outcomes ends it.
 */
using System;
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.Commands
{
    public class TryReleasePlayer : Command
    {
        [Inject]
        public TeamPlayerData TeamPlayerData { get; set; }
        [Inject]
        public Action Succeeded { get; set; }
        [Inject]
        public Action<ReleasePlayerFailReason> Failed { get; set; }
        [Inject]
        public IBackendService BackendService { get; set; }
        [Inject]
        public IBackendRequestFactory BackendRequestFactory { get; set; }
        [Inject]
        public IViewManager ViewManager { get; set; }
        [Inject]
        public IGameStateParser GameStateParser { get; set; }
        [Inject]
        public IUserTeam UserTeam { get; set; }
        [Inject]
        public ILocalizationService LocalizationService { get; set; }
        [Inject]
        public ITrackingService TrackingService { get; set; }

        public override void Execute()
        {
            TrackingService.TrackReleasePlayer(TeamPlayerData, "player_detail", "release_player", 0);

            // A count equal to the minimum also blocks, because the test is <=. This path returns
            // before Retain, so it neither Releases nor Fails the command.
            if (UserTeam.Players.Count <= Constants.TEAM_MINIMUM_PLAYERS)
            {
                ViewManager.OpenView(ViewType.release_player_confirm);
                Failed(ReleasePlayerFailReason.starting_lineup);
                return;
            }

            Retain();
            var request = BackendRequestFactory.GetReleasePlayerInfo(CreateReleaseInfoPayload());
            BackendService.SendRequest(request, OnReleasePlayerInfoRetrieved, OnBackendError);
        }

        private void OnReleasePlayerInfoRetrieved(IBackendResponse releaseInfoResponse)
        {
            var sellingValue = releaseInfoResponse.AsJson.ParseInt32("selling_value");
            // The player counts as in the active team whenever the bench list does not contain
            // them, and the selling value from the response is shown to the user as CoinCost.
            var mediatorPayload = new ReleasePlayerConfirmPayload
            {
                CoinCost = sellingValue,
                IsInActiveTeam = !UserTeam.BenchPlayerData().Contains(TeamPlayerData)
            };

            ViewManager.OpenView(ViewType.release_player_confirm, mediatorPayload,
                closePayload =>
                {
                    var closeType = (CloseType)closePayload;
                    // Any close result other than Ok is treated as a cancel: it is tracked with
                    // the selling value and ends the command with Release rather than Fail, and no
                    // sell request is sent.
                    if (closeType != CloseType.Ok)
                    {
                        TrackingService.TrackReleasePlayer(TeamPlayerData, "release_player", "cancel", sellingValue);
                        Release();
                        return;
                    }

                    DoReleasePlayer(sellingValue);
                });
        }

        private void DoReleasePlayer(int sellingValue)
        {
            TrackingService.TrackReleasePlayer(TeamPlayerData, "release_player", "release", sellingValue);

            var request = BackendRequestFactory.SellPlayer(CreateSellPayload());
            BackendService.SendRequest(request, OnReleasePlayerSucceeded, OnBackendError);
        }

        private string CreateSellPayload()
        {
            var json = new LitJson.JsonData();
            json["player_id"] = TeamPlayerData.ID;
            return json.ToJson();
        }

        private void OnReleasePlayerSucceeded(IBackendResponse response)
        {
            // Whatever view is open at this moment is closed before the game state is parsed and
            // the success modal is shown.
            var currentMediator = ViewManager.GetOpenedMediator();
            ViewManager.CloseView(currentMediator);

            GameStateParser.Parse(response.AsJson);

            ViewManager.OpenView(ViewType.modal_success, LocalizationService.GetText("release_player_popup_modal_confirm"));

            Release();
        }

        private void OnBackendError(BackendException error)
        {
            // The Failed callback runs before Fail, and this one handler serves both the info
            // request and the sell request.
            Failed(ReleasePlayerFailReason.backend_declined);
            Fail();
        }

        private string CreateReleaseInfoPayload()
        {
            var json = new LitJson.JsonData();
            json["player_id"] = TeamPlayerData.ID;
            return json.ToJson();
        }
    }
}
