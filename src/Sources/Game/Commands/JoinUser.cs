/*
 * Uploads the local game state as JSON with the join-user request, then parses user data and game
 * state from the reply. FTUE promotion reward tracking starts before the request is sent. Only the
 * success path stops it, and that happens after parsing.
 */
using Alsanor.RoadToGlory.LocalStorage;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Commands
{
    public class JoinUser : PostCommand
    {
        [Inject]
        public IUserDataParser UserDataParser { get; set; }

        [Inject]
        public IGamestateJsonWriter GamestateJsonWriter { get; set; }

        [Inject]
        public IFtuePromotionRewardTracker FtuePromotionRewardTracker { get; set; }

        public override void Execute()
        {
            Retain();

            FtuePromotionRewardTracker.StartTracking();

            // The game state is serialized here, so the request carries the state as it stands
            // when the command runs.
            string localGamestateJson = GamestateJsonWriter.CreateJsonFormattedGamestate();
            BackendRequest request = RequestFactory.JoinUser(localGamestateJson);
            Service.SendRequest(request,
                (response) =>
                {
                    var responseAsJson = response.AsJson;
                    UserDataParser.Parse(responseAsJson);

                    ParseResponse(responseAsJson);
                    FtuePromotionRewardTracker.StopTracking();
                    Release();
                },
                                                    (error) =>
                {
                    // do nothing intentionally
                    Fail();
                });
        }
    }
}
