/*
 * Sends the types of the uncovered training cards to the backend, parses the economy data in the
 * reply, then clears the unopened cards model. When there are no uncovered cards, nothing is sent.
 */
using System.Linq;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Commands
{
    public class SyncUncoveredTrainingCards : PostCommand
    {
        [Inject]
        public IUnopenedCardsModel UnopenedCardsModel { get; set; }

        [Inject]
        public IEconomyParser EconomyParser { get; set; }

        public override void Execute()
        {
            if (UnopenedCardsModel.UncoveredCards.IsNullOrEmptyCollection())
            {
                return;
            }

            Retain();
            BackendRequest request = RequestFactory.UncoverTrainingCards(CreateBody());
            Service.SendRequest(request, (response) =>
            {
                var payload = response.AsJson;
                EconomyParser.Parse(payload);
                UnopenedCardsModel.Clear();

                Release();
            }, (error) =>
            {
                // The model is cleared on failure too, so a later run finds no uncovered cards and
                // does not send these again.
                UnopenedCardsModel.Clear();
                Fail();
            });
        }

        /// <summary>
        /// Builds {"cards": [...]} with each uncovered card's type name in model order; one card of
        /// type None gives {"cards":["None"]}.
        /// </summary>
        private string CreateBody()
        {
            var payload = new LitJson.JsonData();
            payload["cards"] = new LitJson.JsonData();
            payload["cards"].SetJsonType(LitJson.JsonType.Array);

            foreach (var cardType in UnopenedCardsModel.UncoveredCards.Select(x => x.Type.ToString()))
            {
                payload["cards"].Add(cardType);
            }

            return payload.ToJson();
        }
    }
}
