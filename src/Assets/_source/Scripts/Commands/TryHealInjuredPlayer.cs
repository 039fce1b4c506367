/*
 * Heals one injured team player by spending healing tokens. It works out the token cost and stops
 * with a purchase prompt when the economy model holds too few tokens; otherwise it asks the
 * backend to heal the player. When the backend responds, it applies the returned game state,
 * tracks the spend and shows a success modal. The command ends only after that modal closes, and
 * the injected success callback runs first.
 */
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using UnityEngine;
using System;

namespace Alsanor.RoadToGlory.Commands
{
    public class TryHealInjuredPlayer : PostCommand
    {
        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        [Inject]
        public IEconomyModel EconomyModel { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public IPromptUtil PromptUtil { get; set; }

        [Inject]
        public TeamPlayerData Player { get; set; }

        [Inject]
        public Action OnSuccess { get; set; }

        [Inject]
        public string TrackingInfo { get; set; }

        [Inject]
        public IInjuryUtil InjuryUtil { get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive across the asynchronous request and the modal, so
            // every exit path below has to end in Release or Fail.
            Retain();

            int healingTokensCost = InjuryUtil.RequiredInjuryTokenForPlayer(Player);

            // For example, a cost of 3 with 2 tokens held fails here and sends no request, while
            // holding exactly 3 tokens proceeds.
            if (EconomyModel.healingTokens < healingTokensCost)
            {
                PromptUtil.ShowPurchasePrompt(EconomyType.healing_tokens, InsufficientFundsType.heal_player, null);
                Fail();
                return;
            }

            var json = new LitJson.JsonData();
            json["player_id"] = Player.ID;

            var request = RequestFactory.HealPlayer(json.ToJson());
            Service.SendRequest(
                request,
                response =>
                {
                    // The returned state is parsed before tracking and before the modal opens, so
                    // the success view appears after the local game state has been updated.
                    GameStateParser.Parse(response.AsJson);

                    // The tracked amount is the cost computed before the request, not a value read
                    // from the response.
                    Track(healingTokensCost);

                    ViewManager.OpenView(ViewType.modal_success,
                        LocalizationService.GetText("squad_recover_recovered_player"),
                        result =>
                        {
                            if (OnSuccess != null)
                                OnSuccess();
                            Release();
                        }
                    );
                },
                error => { Debug.LogError(error); Fail(); }
            );
        }

        private void Track(int healingTokensCost)
        {
            TrackingService.TrackEvent("heal_player", healingTokensCost, TrackingInfo);
        }
    }
}
