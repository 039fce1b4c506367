/*
 * Stores XP gains per drill and per player type in a two-level dictionary whose inner buckets are
 * created on demand.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Models {
    public class DrillModel : IDrillModel {
        private Dictionary<DrillType, Dictionary<PlayerTypes, StatXpGain>> trainData = new Dictionary<DrillType, Dictionary<PlayerTypes, StatXpGain>>();

        public void AddXpForDrillAndPlayer(StatXpGain xp, DrillType drill, PlayerTypes player) {
            var playerBucket = GetPlayerXpBucketForDrill(drill);
            // Overwrites any gain already set for this player in this drill.
            playerBucket[player] = xp;
        }

        public StatXpGain GetXpForPlayerAndDrill (PlayerTypes player, DrillType drill) {
            var playerBucket = GetPlayerXpBucketForDrill(drill);
            // Reading an unknown pair inserts an empty StatXpGain, so this getter also adds
            // entries.
            if (!playerBucket.ContainsKey(player)) {
                playerBucket.Add(player, new StatXpGain());
            }
            return playerBucket[player];
        }

        public List<PlayerTypes> GetAffectedPlayersForDrill (DrillType drill) {
            var players = new List<PlayerTypes>();
            var playerBucket = GetPlayerXpBucketForDrill(drill);
            foreach(var player in playerBucket) {
                // Players whose gain reports IsNullTraining are left out of the result.
                if (player.Value.IsNullTraining() == false) {
                    players.Add(player.Key);
                }
            }
            return players;
        }

        private Dictionary<PlayerTypes, StatXpGain> GetPlayerXpBucketForDrill(DrillType drill) {
            // Creating the bucket here means that every lookup for a new drill adds an empty entry
            // to trainData, even a read.
            if (!trainData.ContainsKey(drill)) {
                trainData.Add(drill, new Dictionary<PlayerTypes, StatXpGain>());
            }
            return trainData[drill];
        }
    }
}
