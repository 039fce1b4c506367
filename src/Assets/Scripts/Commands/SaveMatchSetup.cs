/*
 * Sends the tactical setup of one scheduled match, named by the injected schedule ID, to the
 * backend and refreshes the local schedule from the reply. The payload is read from the schedule
 * model, so the model must already hold a schedule with that ID. The command stays retained until
 * the request finishes. On error it is released without changing the model.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using strange.extensions.command.impl;
using System.Collections.Generic;
using System;
using LitJson;

namespace Alsanor.RoadToGlory.Commands {
	public class SaveMatchSetup : Command {
		[Inject]
		public IBackendService service
		{
			get;
			set;
		}

		[Inject]
		public string scheduleID
		{
			get;
			set;
		}

		[Inject]
		public IMatchScheduleModel scheduleModel
		{
			get;
			set;
		}

		[Inject]
		public IBackendRequestFactory requestFactory
		{
			get;
			set;
		}

		[Inject]
		public IScheduleParser parser
		{
			get;
			set;
		}

		public override void Execute() {
			Retain ();

			JsonData payload = CreatePayload();
			BackendRequest request = requestFactory.PostTactics(scheduleID, payload.ToJson());

			service.SendRequest (request, response => {
				HandleResponse(response.AsJson);
				Release ();
			}, error => {
				Release ();
			});
		}

		private void HandleResponse(JsonData json) {
			IDictionary<string, JsonData> dict = json.AsDictionary;
			// Update schedule model if needed
			if (dict.ContainsKey("schedule")) {
				JsonData scheduleData = dict["schedule"];
				scheduleModel.AddSchedule(parser.ParseSingleSchedule(scheduleData));
			}
		}

		private JsonData CreatePayload() {
			var matchSchedule = scheduleModel.GetScheduleByID (scheduleID);

			JsonData payload = new JsonData ();
			
			// Both enums go out as their integer codes rather than their names: a member with
			// underlying value 2 is sent as 2.
			payload ["tempo"] = (int)matchSchedule.TempoIntensity;
			payload ["tackling"] = (int)matchSchedule.TacklingStyle;
			payload ["marked_player_ids"] = new JsonData ();
			payload ["marked_player_ids"].SetJsonType (JsonType.Array);
			matchSchedule.markedPlayers.ForEach (playerId => {
				payload ["marked_player_ids"].Add (playerId);
			}) ;

			return payload;
		}
	}
}
