/*
 * Logs the user in against the backend. A new user is created with the controller's user name as
 * team name, and an existing user is set up with the base command's payload. A successful reply
 * goes through the user, customization and base response parsers in that order before the login
 * result signal reports true. Failure reports false and fails the command.
 */
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Tracking;
using LitJson;

namespace Alsanor.RoadToGlory.Commands {
	public class SetupUser : PostCommand {
		[Inject]
		public IUserDataParser UserDataParser { get; set; }

		[Inject]
		public IUserCustomizationDataParser CustomizationDataParser { get; set; }

		[Inject]
		public IUserController UserController { get; set; }

		[Inject]
		public LoginResultSignal LoginResultSignal { get; set; }

		public override void Execute() {
			Retain();

			var request = CreateSetupRequest();
			
			Service.SendRequest (request, OnSetupUserComplete, OnSetupUserFail);
		}

		private void OnSetupUserComplete(IBackendResponse response) {
			var data = response.AsJson;
			UserDataParser.Parse (data);
			CustomizationDataParser.Parse(data);
			ParseResponse (data);
			LoginResultSignal.Dispatch(true);
			Release();
		}

		private void OnSetupUserFail(Net.Http.BackendException error) {
			LoginResultSignal.Dispatch(false);
			Fail();
		}

		private BackendRequest CreateSetupRequest() {
			// Exactly one of the two branches below assigns the request, so the null starting
			// value is never returned.
			BackendRequest request = null;

			if(!UserController.DoesUserExist())
			{
				var payload = CreateNewUserPayload();
				request = RequestFactory.SetupNewUser (payload);
			}
			else
			{
				request = RequestFactory.SetupUser (CreatePayload ());
			}
			return request;
		}

		private string CreateNewUserPayload(){
			JsonData payload = new JsonData();
			payload["team_name"] = UserController.userName;
			return payload.ToJson();
		}
	}
}
