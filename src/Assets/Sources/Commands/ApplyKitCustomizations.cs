/*
 * Sends the chosen emblem and home and away jerseys to the backend. It then reports the outcome
 * through the handlers carried on the injected CustomizationKitVo.
 */
using Alsanor.RoadToGlory.User;
using LitJson;
using Alsanor.RoadToGlory.Net.Http;

namespace Alsanor.RoadToGlory.Commands
{
    public class ApplyKitCustomizations : PostCommand
    {
        [Inject]
        public CustomizationKitVo CustomizationKitVo { get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive until one of the asynchronous callbacks below runs
            // Release or Fail.
            Retain();
            
            var payloadJson = new JsonData();            
            payloadJson["emblem"] = CustomizationKitVo.Emblem;
            payloadJson["home_jersey"] = CustomizationKitVo.HomeTeamJersey;
            payloadJson["away_jersey"] = CustomizationKitVo.AwayTeamJersey;

            var request = RequestFactory.ApplyKitCustomizations(payloadJson.ToJson());

            Service.SendRequest(request, response =>
            {
                // The value object's success handler runs before Release, so the command ends
                // after the caller has been notified.
                CustomizationKitVo.SuccessHandler();
                Release();
            },
            error =>
            {
                CustomizationKitVo.ErrorHandler(error);
                Fail();
            });
        }

    }
}
