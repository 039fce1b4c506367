/*
 * Posts a cheat request that changes the user's token count by an injected amount. It then parses
 * the response through the base class.
 */
using Alsanor.RoadToGlory.Models;
using LitJson;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Parser;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands
{
    public class CheatEconomy : PostCommand
    {
        // Inputs
        [Inject]
        public int amount { get; set; }

        // Dependencies
        [Inject]
        public IEconomyModel economyModel { get; set; }

        public override void Execute()
        {
            Retain();

            // Unlike the other posting commands here, this one releases on both success and error,
            // and never calls Fail.
            string payload = CreatePayload();
            var request = RequestFactory.PostCheat(payload);

            Service.SendRequest(request, (IBackendResponse response) =>
            {
                this.ParseResponse(response.AsJson);
                this.Release();
            }, error =>
            {
                this.Release();
            });
        }

        protected override string CreatePayload()
        {
            var payload = new JsonData();

            JsonData economyChanges = new JsonData();
            // The server receives the new total, not the change. With 50 tokens and an amount of
            // 10 it is sent 60. A negative amount lowers the total.
            economyChanges["tokens"] = economyModel.token + amount;

            payload["economy"] = economyChanges;

            return payload.ToJson();
        }
    }
}
