/*
 * Records in memory which tooltip keys have been shown, with no duplicates.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Models
{
	public class TooltipModel : ITooltipModel
	{
		/// <summary>
		/// Stays null until Initialize runs, so calling the other methods before injection
		/// completes would throw.
		/// </summary>
		private List<string> _shownTooltips;

		[PostConstruct]
		public void Initialize()
		{
			_shownTooltips = new List<string>();
		}

		public void AddShownTooltip(string tooltipKey)
		{
			// Skipping keys that are already present keeps each key once, which means a single
			// Remove clears it completely.
			if(IsTooltipShown(tooltipKey))
			{
				return;
			}

			_shownTooltips.Add(tooltipKey);
		}

		public void RemoveShownTooltip(string tooltipKey)
		{
			_shownTooltips.Remove(tooltipKey);
		}

		public bool IsTooltipShown(string tooltipKey)
		{
			return _shownTooltips.Contains(tooltipKey);
		}
	}
}
