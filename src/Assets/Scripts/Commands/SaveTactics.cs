/*
 * Changes the team's tactic. The chosen tactic is set in the model at once and posted to the team
 * endpoint. On success, ParseResponse sets the model again from the tactic in the server's reply,
 * and then a localized success modal opens. The command is released only after that modal reports
 * its result, or straight away on error.
 */
using LitJson;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands {
	public class SaveTactics : PostCommand {

		[Inject]
		public TacticsType selectedTactics { get;  set; }

		[Inject]
		public ITacticsModel tacticModel { get; set; }

		[Inject]
		public ILocalizationService localization { get; set; }

		[Inject]
		public IViewManager ViewManager { get; set; }

		public override void Execute () {
			Retain ();

			tacticModel.SetSelectedTacticByType (selectedTactics);

			string payload = CreatePayload ();
			BackendRequest request = RequestFactory.PostToTeam ("change_tactic", payload);
			Service.SendRequest (request, onComplete => {
				ParseResponse (onComplete.AsJson);
				string message = localization.GetText ("tactic_saved");
				ViewManager.OpenView (ViewType.modal_success, message, result => {
					Release ();
				});
			}, error => {
				Release ();
			});
		}

		public override void ParseResponse (JsonData response) {
			JsonData team_data = response ["team"];
			
			// Update selected tactic from the team data
			TacticsType type = team_data.ParseEnum<TacticsType>("tactic");
			tacticModel.SetSelectedTacticByType (type);
		}

		protected override string CreatePayload () {
			JsonData tacticObject = new JsonData ();
			// The tactic is sent by enum member name inside a team object, as
			// {"team":{"tactic":"<name>"}}. ParseResponse reads the same shape back with
			// ParseEnum.
			tacticObject ["tactic"] = selectedTactics.ToString();
			
			JsonData outerObject = new JsonData ();
			outerObject ["team"] = tacticObject;
				
			return outerObject.ToJson ();
		}
	}
}
