/*
 * Holds the tactics available by type and which one is selected. A tactic can only be selected by
 * type after it has been added through SetAvailableTactics. Tactic is the plain data record for
 * one tactic.
 */
using System;
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models
{
	public class TacticsModel : ITacticsModel
	{
		private readonly Dictionary<TacticsType, Tactic> _availableTactics = new Dictionary<TacticsType, Tactic>();

		/// <summary>
		/// Gives TacticsType.none until a tactic has been selected.
		/// </summary>
		public TacticsType SelectedTacticsType
		{
			get 
			{ 
				if (SelectedTactic != null)
				{
					return SelectedTactic.Type; 
				}
				else
				{
					return TacticsType.none;
				}
			}
		}
		public Tactic SelectedTactic {get; private set; }

		public void SetSelectedTacticByType(TacticsType type)
		{
			Tactic selectedTactic = GetTacticByType(type);
			// A type that is not available is ignored, so the previous selection stays in place.
			if (selectedTactic != null)
			{
				SelectedTactic = selectedTactic;
			}
		}

		/// <summary>
		/// Merges into the existing set: tactics with the same type are overwritten, and earlier
		/// ones that are not in the new list are kept.
		/// </summary>
		public void SetAvailableTactics(List<Tactic> tactics)
		{
			foreach(Tactic tactic in tactics)
			{
				_availableTactics[tactic.Type] = tactic;
			}
		}

		public Tactic GetTacticByType(TacticsType type)
		{
			if (_availableTactics.ContainsKey(type))
			{
				return _availableTactics[type];
			}
			return null;
		}
	}

	public class Tactic
	{
		public TacticsType Type { get; set; }
		public string ShortNameKey { get; set; }
		public string LongNameKey { get; set; }
		public string DescriptionKey { get; set; }
		public List<SpecialAbilityVO> RequiredAbilities { get; set; }
		public List<string> KeyPlayerLocations { get; set; }
	}
}
