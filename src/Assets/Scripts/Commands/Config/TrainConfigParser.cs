/*
 * Reads the "train" section, where each entry's "type" field selects a target. Entries of type
 * "card" give stat XP gains for the CardType named by the key, and these go into the card model.
 * Entries of type "drill" or "match" give gains for a drill and position pair, and these go into
 * the drill model. Any other type is ignored.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using UnityEngine;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class TrainConfigParser : IConfigParser, ITrainConfigParser
    {

        [Inject]
        public ICardModel CardModel
        {
            get;
            set;
        }


        [Inject]
        public IDrillModel DrillModel
        {
            get;
            set;
        }


        public void Parse(LitJson.JsonData json)
        {
            foreach (var kvp in json.AsDictionary)
            {
                if (kvp.Value["type"].ToString() == "card")
                {
                    ParseCardData(kvp);
                    
                }
                
                // Both branches can never match the same entry, because each compares the same
                // type string against different values.
                if (kvp.Value["type"].ToString() == "drill" || kvp.Value["type"].ToString() == "match")
                {
                    ParseDrillData(kvp);
                }
            }
        }


        public string JsonKey()
        {
            return "train";
        }


        private void ParseCardData(KeyValuePair<string, LitJson.JsonData> json)
        {
            try
            {
                // The key must name a CardType; an ArgumentException from Enum.Parse is logged and
                // that entry is skipped.
                var cardType = (CardType) Enum.Parse(typeof(CardType), json.Key);
                var stats = ParseXp(json.Value);
                
                CardModel.AddTrainConfigForCard(stats, cardType);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("Unable to parse card type " + json.Value + " " + e);
            }
        }


        private void ParseDrillData(KeyValuePair<string, LitJson.JsonData> json)
        {
            try
            {
                
                // The stats are read before the key is split, so the XP fields are parsed even for
                // an entry whose key later fails.
                var trainingStats = ParseXp(json.Value);

                // The key has the form "<drill>_<position>"; only the first two
                // underscore-separated parts are used, and the rest is ignored.
                var drillData = json.Key.Split('_');
                var drill = drillData[0];
                var drillType = (DrillType) Enum.Parse(typeof(DrillType), drill);
                var position = drillData[1];

                // "W" registers the same stats for both LW and RW, and "B" for both LB and RB; any
                // other text must be a PlayerTypes name.
                switch (position)
                {
                    case "W":
                        DrillModel.AddXpForDrillAndPlayer(trainingStats, drillType, PlayerTypes.LW);
                        DrillModel.AddXpForDrillAndPlayer(trainingStats, drillType, PlayerTypes.RW);
                        break;
                    case "B":
                        DrillModel.AddXpForDrillAndPlayer(trainingStats, drillType, PlayerTypes.LB);
                        DrillModel.AddXpForDrillAndPlayer(trainingStats, drillType, PlayerTypes.RB);
                        break;
                    default:
                        var type = (PlayerTypes) Enum.Parse(typeof(PlayerTypes), position);
                        DrillModel.AddXpForDrillAndPlayer(trainingStats, drillType, type);
                        break;
                }
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException is caught, which covers unknown drill or position names
                // from Enum.Parse.
                Console.WriteLine("Unable to parse Drill type " + json.Value + " " + e);
            }
        }


        /// <summary>
        /// Maps the JSON names onto the StatXpGain fields: passing goes to pass, intercepting to
        /// interception and special_xp to specialXP, and the rest match by name.
        /// </summary>
        private static StatXpGain ParseXp(LitJson.JsonData data)
        {
            var stats = new StatXpGain();
            
            stats.pass = data.ParseInt32("passing");
            stats.interception = data.ParseInt32("intercepting");
            stats.control = data.ParseInt32("control");
            stats.tackling = data.ParseInt32("tackling");
            stats.scoring = data.ParseInt32("scoring");
            stats.blocking = data.ParseInt32("blocking");
            stats.specialXP = data.ParseInt32("special_xp");
            stats.condition = data.ParseInt32("condition");
            return stats;
        }
    }
}
