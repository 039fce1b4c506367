/*
 * Groups league levels into tiers from a map of tier to an exclusive upper level bound.
 * SetThresholds stores the map as a list sorted by tier. Level queries turn the 1-based display
 * level into a 0-based model level and take the first tier whose bound exceeds it, so bounds are
 * expected to rise with tier. With {1:5, 2:12}, display level 7 becomes 6 and lands in tier 2,
 * with 12 - 6 = 6 progress; tier 2 spans 12 - 5 = 7 levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsanor.RoadToGlory.Teams {
    public class LeagueTiersModel : ILeagueTiersModel {

        private List<TierTreshhold>_thresholds;

        public void SetThresholds(Dictionary<int, int> thresholds) {
			// Each call replaces the previous thresholds entirely.
			_thresholds = new List<TierTreshhold>();

			foreach (var keyPair in thresholds) {
				_thresholds.Add (new TierTreshhold () { Tier = keyPair.Key, TillLeagueLevel = keyPair.Value });
			}

			_thresholds = _thresholds.OrderBy (x => x.Tier).ToList ();
		}

        public int GetTierForLeagueLevel(int leagueLevel) {
            // Display Level starts at 1, so we have to start with 0 to match the model level
            leagueLevel = UnityEngine.Mathf.Max(0, leagueLevel - 1);

			TierTreshhold treshold = GetThresholdForLeagueLevel(leagueLevel);
			return treshold.Tier;
		}

		public int GetTierProgressForLeagueLevel(int leagueLevel) {
            // Display Level starts at 1, so we have to start with 0 to match the model level
            leagueLevel = UnityEngine.Mathf.Max(0, leagueLevel - 1);

			TierTreshhold treshold = GetThresholdForLeagueLevel(leagueLevel);
			int leagueLevelsOfTier = treshold.TillLeagueLevel - leagueLevel;
			return leagueLevelsOfTier;
		}

		public int GetAmountOfLeagueLevelsInTier(int tier) {
			TierTreshhold tierTreshhold = GetThresholdForTier(tier);
			// IndexOf finds the exact instance returned by the lookup, since TierTreshhold has no
			// equality override.
			int tierIndex = _thresholds.IndexOf(tierTreshhold);

			// The first tier counts its levels from level 0.
			int previousTill = tierIndex > 0 ? _thresholds[tierIndex - 1].TillLeagueLevel : 0;
			return tierTreshhold.TillLeagueLevel - previousTill;
		}

		private TierTreshhold GetThresholdForTier(int tier) {
			TierTreshhold treshold = _thresholds.Find(x => x.Tier == tier);
			// An unknown tier throws instead of returning null.
			if (treshold == null) {
				throw new Exception("No threshold for tier " + tier);
			}
			return treshold;
		}

		private TierTreshhold GetThresholdForLeagueLevel(int leagueLevel) {
			foreach (TierTreshhold treshold in _thresholds) {
				if (leagueLevel < treshold.TillLeagueLevel) {
					return treshold;
				}
			}
			// This will only happen outside of valid levels
			return null;
		}

		internal class TierTreshhold {
			public int Tier;
			public int TillLeagueLevel;
		}
	}
}
