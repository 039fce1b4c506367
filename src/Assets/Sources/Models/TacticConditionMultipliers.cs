/*
 * Stores a float multiplier for each grid point, with one map per tactic. It answers lookups for
 * whichever tactic TacticsModel currently has selected.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models
{
	public class TacticConditionMultipliers : ITacticConditionMultipliers
	{
		private readonly Dictionary<TacticsType, Dictionary<GridPoint, float>> _conditionMultipliers = new Dictionary<TacticsType, Dictionary<GridPoint, float>>();

		[Inject]
		public ITacticsModel TacticsModel { get; set; }

		public void AddConditionMultipliersForTactic(TacticsType tacticsType, Dictionary<GridPoint, float> multipliers)
		{
			// Replaces the whole map for that tactic rather than merging it with the existing one.
			_conditionMultipliers[tacticsType] = multipliers;
		}

		public float GetConditionMultiplierForSelectedTactic(GridPoint position)
		{
			// With no tactic selected, this looks up TacticsType.none, which gives 0 unless a map
			// was added for none.
			return GetConditionMultiplierForTactic(TacticsModel.SelectedTacticsType, position);
		}

		private float GetConditionMultiplierForTactic(TacticsType tacticsType, GridPoint position)
		{
			if (!_conditionMultipliers.ContainsKey(tacticsType) || !_conditionMultipliers[tacticsType].ContainsKey(position))
			{
				// A missing tactic or grid point gives 0.0f instead of throwing.
				return 0.0f;
			}
			return _conditionMultipliers[tacticsType][position];
		}
	}
}
