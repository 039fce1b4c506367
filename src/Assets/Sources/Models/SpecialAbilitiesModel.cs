/*
 * Holds the list of special ability definitions and lets callers look one up by its type string or
 * collect every ability allowed for a player position. SpecialAbilityVO is the plain data record
 * for one ability, with a ToString that is useful for debugging.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Models
{
	public class SpecialAbilitiesModel : ISpecialAbilitiesModel
	{
		List<SpecialAbilityVO> specialDTOs = new List<SpecialAbilityVO>();

		public void AddSpecialDTOs(List<SpecialAbilityVO> abilities)
		{
			// Stores the given list reference, replacing what was there before rather than merging
			// with it.
			specialDTOs = abilities;
		}

		/// <summary>
		/// Returns the first ability whose type equals the argument, or null if none matches.
		/// </summary>
		public SpecialAbilityVO GetDtoForSpecialType(string type)
		{
			foreach(SpecialAbilityVO dto in specialDTOs)
			{
				if(dto.type.Equals(type))
				{
					return dto;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns a new list, which is empty when no ability lists this position.
		/// </summary>
		public List<SpecialAbilityVO> GetDtoForPosition(PlayerTypes type)
		{
			var dtos = new List<SpecialAbilityVO>();
			foreach(var dto in specialDTOs)
			{
				if(dto.positions.Contains(type))
				{
					dtos.Add(dto);
				}
			}

			return dtos;
		}
	}

	public class SpecialAbilityVO
	{
		public string type { get; set; }

		public string abilityName { get; set; }

		public string nameLocaKey { get; set; }

		public string description { get; set; }

		public List<PlayerTypes> positions { get; set; }

		public override string ToString ()
		{
			string playerTypesString = string.Empty;
			// Every entry is prefixed with ", ", so two positions A and B give ", A, B". This
			// throws if positions is null.
			foreach (PlayerTypes player in positions)
			{
				playerTypesString += ", " + player.ToString ();
			}

			return string.Format ("[SpecialAbilityDTO: abilityName={0}, type={1} description={2}, positions={3}]", abilityName, type.ToString (), description, playerTypesString);
		}
	}
}
