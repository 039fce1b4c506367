/*
 * Shared base for transfer commands, supplying the backend service, request factory and game state
 * parser plus helpers for requests and player payloads. SendRequest keeps the command retained for
 * one backend call and parses each successful reply as game state before the caller's handler
 * runs. GetEventIdForPlayer finds a player's auction event in a list of events.
 */
using System;
using LitJson;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Persistance;

namespace Alsanor.RoadToGlory.Commands
{
    public abstract class TransferCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public IBackendService Service { get; set; }

        [Inject]
        public IGameStateParser GameStateParser { get; set; }

        [Inject]
        public IBackendRequestFactory RequestFactory { get; set; }

        [Inject]
        public IBaconStorage BaconStorage { get; set; }

        protected void SendRequest(BackendRequest request, Action successHandler = null, Action<Exception> errorHandler = null)
        {
            Retain();

            Service.SendRequest(request, resp =>
            {
                GameStateParser.Parse(resp.AsJson);

                if (successHandler != null) successHandler();
                Release();
            }, ex =>
            {
                if (errorHandler != null) errorHandler(ex);
                // Errors also end in Release rather than Fail, after the optional handler.
                Release();
            });
        }

        protected string CreatePayloadWithID(string id)
        {
            var payload = CreatePayloadDataWithID(id);
            return payload.ToJson();
        }

        protected JsonData CreatePayloadDataWithID(string id)
        {
            var payload = new JsonData();
            // Gives {"player_id": "<id>"}, the body used by the hire and lobby requests.
            payload["player_id"] = id;
            return payload;
        }

        /// <summary>
        /// Expects a JSON array of events, each with an "id" and a payload.player.id, and returns
        /// the first event whose player ID matches case-insensitively. For example, target "p7"
        /// matches player "P7" in event "e1" and returns "e1". Throws when no event matches.
        /// </summary>
        protected string GetEventIdForPlayer(IBackendResponse response, string targetPlayerId)
        {
            var events = response.AsJson.AsArray;

            foreach (var ev in events)
            {
                var payload = ev.AsDictionary["payload"];
                var playerId = JSonDataExtensions.ParseString(payload.AsDictionary["player"], "id");

                if (playerId.EqualsIgnoreCase(targetPlayerId))
                {
                    return ev.ParseString("id");
                }
            }
            throw new Exception("No players with target player id " + targetPlayerId);
        }
    }
}
