/*
 * Answers sponsor calls without any network request: it builds a sponsorship game-state response
 * locally, passes it straight to the game state parser and then calls the success handler on the
 * same call. Signing produces a sponsorship under the given category; cancelling and collecting
 * both produce an empty sponsorships object. The error handler is never called, and the success
 * handler is called without a null check.
 */
using System;
using LitJson;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Service
{
    public class FakeSponsorService : ISponsorService
    {
        [Inject]
        public IGameStateParser gameStateParser { get; set; }

        public void SignSponsorByID(string category, string type, Action successHandler, Action<Exception> errorHandler)
        {
            gameStateParser.Parse(CreateResponse(category, type));
            successHandler();
        }

        public void CancelSponsorByID(string category, string type, Action successHandler, Action<Exception> errorHandler)
        {
            gameStateParser.Parse(CreateResponse(null, null));
            successHandler();
        }

        public void CollectSponsor(Action successHandler, Action<Exception> errorHandler)
        {
            gameStateParser.Parse(CreateResponse(null, null));
            successHandler();
        }

        /// <summary>
        /// With both category and type given, the sponsorship under the category key runs from now
        /// for three days, is collectable and rewards 100 coins and 10 tokens; if either is null,
        /// the sponsorships object is left empty.
        /// </summary>
        private JsonData CreateResponse(string category, string type)
        {
            var retVal = new JsonData();
            var sponsorshipsData = new JsonData();
            if (category != null && type != null)
            {
                var sponsorData = new JsonData();
                sponsorData["option"] = type;
                sponsorData["start"] = DateTime.Now.ToUnixTimestamp();
                sponsorData["end"] = DateTime.Now.AddDays(3d).ToUnixTimestamp();
                sponsorData["days_in_a_row"] = 0;
                sponsorData["collectable"] = true;

                var rewardsData = new JsonData();
                rewardsData["coins"] = 100;
                rewardsData["tokens"] = 10;
                sponsorData["rewards"] = rewardsData;

                sponsorshipsData[category] = sponsorData;
            }
            else
            {
                // Nothing was added to this JsonData, so it has no type yet; setting Object makes
                // it an empty JSON object.
                sponsorshipsData.SetJsonType(JsonType.Object);
            }

            retVal["sponsorships"] = sponsorshipsData;

            return retVal;
        }
    }
}
