/*
 * Maps each player type to its stat level multiplier.
 */
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Models
{
	public class StatLevelModel : IStatLevelModel
	{
		private System.Collections.Generic.Dictionary<PlayerTypes, StatLevelMultiplier> statMultiplier = new System.Collections.Generic.Dictionary<PlayerTypes, StatLevelMultiplier>();

		public void SetLevelMultiplierForPlayerType(StatLevelMultiplier multiplier, PlayerTypes type)
		{
			statMultiplier[type] = multiplier;
		}

		public StatLevelMultiplier GetLevelMultiplierForPlayerType(PlayerTypes type)
		{
			if(statMultiplier.ContainsKey(type))
			{
				return statMultiplier[type];	
			}
			// A missing type gets a new default multiplier on each call, and that multiplier is
			// not stored.
			return new StatLevelMultiplier();
		}
	}
}
