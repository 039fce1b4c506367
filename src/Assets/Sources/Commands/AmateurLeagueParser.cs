/*
 * Fills the amateur-league model from one section of a JSON document, but only while the user is
 * still in the FTUE. Each entry's key is parsed as a TaskType name and its value becomes an
 * AmateurMatchData. The value's "won" object goes through the post-match parser, and an optional
 * injured-player grid position is also read. The finished map replaces AmateurLeague.Matches in a
 * single assignment. JsonKey names the section this parser handles.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Models;
using LitJson;
using Alsanor.RoadToGlory.Ftue;

namespace Alsanor.RoadToGlory.Commands
{
    public class AmateurLeagueParser : IAmateurLeagueParser
    {
        [Inject]
        public IPostMatchDataParser MatchParser { get; set; }

        [Inject]
        public IAmateurLeagueModel AmateurLeague { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        public void Parse(JsonData json)
        {
            // Outside the FTUE the method leaves the model untouched, so any matches set earlier
            // are kept.
            if (!UserController.IsFTUE())
                return;

            IDictionary<string, JsonData> matchesData = json.AsDictionary;
            var matches = new Dictionary<TaskType, AmateurMatchData>();

            foreach (KeyValuePair<string, JsonData> match in matchesData)
            {
                AmateurMatchData matchData = new AmateurMatchData
                {
                    PostMatchData = MatchParser.Parse(match.Value["won"]),
                };

                // The injury entry is optional and is stored as an "x,y" string. For example "3,5"
                // becomes GridPoint(3, 5). A part that is missing or not numeric throws.
                if (match.Value.AsDictionary.ContainsKey("injured_player_position"))
                {
                    JsonData positionJson = match.Value["injured_player_position"];
                    string[] positionParts = positionJson.ToString().Split(',');
                    matchData.InjuredPlayerPosition = new GridPoint(System.Convert.ToInt32(positionParts[0]), System.Convert.ToInt32(positionParts[1]));
                }

                // Enum.Parse throws if the key is not a TaskType name. The task name is also
                // written into the parsed match as its matchId.
                TaskType taskType = (TaskType)Enum.Parse(typeof(TaskType), match.Key);
                matchData.PostMatchData.match.matchId = taskType.ToString();

                matches[taskType] = matchData;
            }

            AmateurLeague.Matches = matches;
        }

        public string JsonKey()
        {
            return "amateur_league";
        }
    }
}
