/*
 * Sends sponsor sign, skip and collect requests to the backend. A successful response is applied
 * to game state through the parser, then the caller's success handler runs and tracking events are
 * sent. An error goes only to the error handler, with no parsing or tracking, and either handler
 * may be null. Token and coin changes are found by reading the economy model before the response
 * is parsed and again afterwards, so tracking has to come after parsing.
 */
using System;
using LitJson;
using UnityEngine;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Service
{
    public class SponsorService : ISponsorService
    {
        [Inject]
        public IBackendService BackendService { get; set;}

        [Inject]
        public IBackendRequestFactory BackendRequestFactory { get; set; }

        [Inject]
        public IGameStateParser GameStateParser { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public ISponsorModel SponsorModel { get; set; }

        [Inject]
        public IEconomyModel EconomyModel { get; set; }

        public void SignSponsorByID(string category, string type, Action successHandler, Action<Exception> errorHandler)
        {
            // The payload carries the category as "type" and the type as "option"; see
            // CreatePayload.
            var request = BackendRequestFactory.SignSponsor(this.CreatePayload(category, type));
            BackendService.SendRequest(
                request,
                response =>
                {
                    GameStateParser.Parse(response.AsJson);

                    if(successHandler != null)
                    {
                        successHandler();
                    }
                    SendSponsorTracking(category, type, "signed");
                },
                error =>
                {
                    if(errorHandler != null)
                    {
                        errorHandler(error);
                    }
                }
            );
        }

        public void CancelSponsorByID(string category, string type, Action successHandler, Action<Exception> errorHandler)
        {
            var request = BackendRequestFactory.SkipSponsor(this.CreatePayload(category, type));
            // Read when the request is sent rather than when the response arrives, so any token
            // change made in between also counts as spent.
            var tokensBefore = EconomyModel.token;
            BackendService.SendRequest(
                request,
                response =>
                {
                    GameStateParser.Parse(response.AsJson);

                    if(successHandler != null)
                    {
                        successHandler();
                    }
                    SendSponsorTracking(category, type, "cancelled");
                    // With 50 tokens before and 30 after parsing, this reports 20 tokens spent.
                    TrackingService.TrackEvent("tokens_spent", tokensBefore - EconomyModel.token, "sponsor_cancelled");
                },
                error =>
                {
                    if(errorHandler != null)
                    {
                        errorHandler(error);
                    }
                }
            );
        }

        public void CollectSponsor(Action successHandler, Action<Exception> errorHandler)
        {
            var request = BackendRequestFactory.CollectSponsor();
            BackendService.SendRequest(
                request,
                response =>
                {
                    // Read inside the callback just before parsing, so the differences reflect
                    // only what this response changed.
                    var prevToken = EconomyModel.token;
                    var prevCoins = EconomyModel.coins;
                    GameStateParser.Parse(response.AsJson);
                    if(successHandler != null)
                    {
                        successHandler();
                    }
                    SendCollectTracking(prevToken, prevCoins);
                },
                error =>
                {
                    if(errorHandler != null)
                    {
                        errorHandler(error);
                    }
                }
            );
        }

        private void SendSponsorTracking(string category, string type, string action)
        {
            // The config is looked up again by category and type, so it has to be findable in the
            // sponsor model.
            SponsorConfig sponsorConfig = SponsorModel.GetSponsorByCategoryAndType(category, type);
            TrackingService.TrackSponsor(sponsorConfig, action);
        }

        /// <summary>
        /// Only gains are tracked: going from 10 to 25 tokens sends 15 tokens gained, while
        /// unchanged or fewer coins send nothing.
        /// </summary>
        private void SendCollectTracking(int prevToken, int prevCoins)
        {
            var tokenDiff = EconomyModel.token - prevToken;
            var coinDiff = EconomyModel.coins - prevCoins;
            if(tokenDiff > 0)
            {
                TrackingService.TrackEvent("tokens_gained", tokenDiff, "sponsor");
            }
            if(coinDiff > 0)
            {
                TrackingService.TrackEvent("coins_gained", coinDiff, "sponsor");
            }
        }

        /// <summary>
        /// Category "a" with type "b" gives {"type":"a","option":"b"}.
        /// </summary>
        private string CreatePayload(string category, string type)
        {
            var r = new JsonData();
            r["type"] = category;
            r["option"] = type;

            return r.ToJson();
        }
    }

}
