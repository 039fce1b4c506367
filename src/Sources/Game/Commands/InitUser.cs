/*
 * Sends the init-user request and feeds the same reply JSON to the user data, customization and
 * game state parsers. It then dispatches a successful login result. On error it dispatches an
 * unsuccessful result and fails the command.
 */
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Commands
{
    public class InitUser : PostCommand
    {
        [Inject]
        public IUserDataParser UserDataParser { get; set; }

        [Inject]
        public IUserCustomizationDataParser UserCustomizationDataParser { get; set; }

        [Inject]
        public LoginResultSignal LoginResultSignal { get; set; }

        public override void Execute()
        {
            Retain();

            BackendRequest request = RequestFactory.InitUser();
            Service.SendRequest(request,
                (response) =>
                {
                    var responseAsJson = response.AsJson;
                    UserDataParser.Parse(responseAsJson);
                    UserCustomizationDataParser.Parse(responseAsJson);

                    // Game state parsing from the PostCommand base runs after both user parsers
                    // and before the login signal, so listeners see all three parsed.
                    ParseResponse(responseAsJson);
                    LoginResultSignal.Dispatch(true);
                    Release();
                },
                (error) =>
                {
                    // The error object is not passed on; listeners only learn that login failed.
                    LoginResultSignal.Dispatch(false);
                    Fail();
                });
        }
    }
}
