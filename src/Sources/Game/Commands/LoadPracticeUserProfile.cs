/*
 * Loads profile data for a practice match, selected by the injected match id, and delivers the
 * parsed profiles to the success callback. On error it calls the error callback and fails the
 * command.
 */
using System;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;
using LitJson;

namespace Alsanor.RoadToGlory.Commands {
	public class LoadPracticeUserProfile : PostCommand {
		[Inject]
		public string MatchId { get; set; }

		[Inject]
		public Action<UserProfilesVO> SuccessHandler { get; set; }

		[Inject]
		public Action<Exception> ErrorHandler { get; set; }

		[Inject]
		public IUserProfileParser ProfileParser { get; set; }


		public override void Execute ()
		{
			Retain ();

			// The match id alone selects the profiles, whereas LoadUserProfile sends an explicit
			// list of user ids.
			BackendRequest request = RequestFactory.GetPracticeUserProfileData(MatchId);
			Service.SendRequest(request, response => {
				var responseAsJson = response.AsJson;
				var result = ProfileParser.Parse(responseAsJson);
				SuccessHandler(result);

				Release();
			}, (error) => {
				ErrorHandler(error);
				Fail();
			});			
		}
	}
}
