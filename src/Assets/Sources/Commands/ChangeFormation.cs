/*
 * Posts the formation being edited in the view model to the team endpoint. It then applies the
 * server's reply and shows a localized success modal. CreatePayload serialises the view formation.
 * ParseFormation reads the formation back from the response and pushes it into the view model, so
 * the view shows what the server stored.
 */
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Localization;

namespace Alsanor.RoadToGlory.Commands
{
    public class ChangeFormation : PostCommand
    {
        [Inject]
        public IFormationViewModel FormationViewModel { get; set; }

        [Inject]
        public IFormationParser FormationParser { get; set; }

        [Inject]
        public ILocalizationService Localization { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        public override void Execute()
        {
            // The command stays retained through the request and the success modal, and is
            // released only after that modal closes.
            Retain();

            string payload = CreatePayload();
            var request = RequestFactory.PostToTeam("change_formation", payload);

            Service.SendRequest(request, (IBackendResponse response) =>
            {
                var json = response.AsJson;
                // The base class parses the general response first, and the formation is read
                // after it.
                ParseResponse(json);
                ParseFormation(json);

                ViewManager.OpenView(ViewType.modal_success, Localization.GetText("squad_formation_saved"), delegate(object r)
                {
                    Release();
                });
            }, error =>
            {
                // On error the command fails without showing a modal or changing the view model.
                Fail();
            });
        }

        /// <summary>
        /// A response without a "team" key leaves the view formation as it is. When "team" is
        /// present it must contain "formation".
        /// </summary>
        private void ParseFormation(JsonData json)
        {
            if (json.AsDictionary.ContainsKey("team"))
            {
                var team = json["team"];
                var formation = FormationParser.ParseFormation(team.AsDictionary["formation"]);
                FormationViewModel.SetViewFormation(formation);
            }
        }
        
        /// <summary>
        /// Builds {"team":{"formation":{key:"x,y"}}}. For example an entry with key "GK" and point
        /// (2,0) becomes "GK":"2,0", the same "x,y" form other parsers here read back.
        /// </summary>
        protected override string CreatePayload()
        {
            var payload = new JsonData();
            var team = new JsonData();
            var formation = new JsonData();

            foreach (KeyValuePair<string, GridPoint> pair in FormationViewModel.viewFormation)
                formation[pair.Key] = pair.Value.x + "," + pair.Value.y; 
            
            team["formation"] = formation;
            payload["team"] = team;
            return payload.ToJson();
        }
    }
}
