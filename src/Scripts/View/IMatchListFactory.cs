/*
 * Builds a MatchListSeperator for a date, and MatchListTableCell items from a list of
 * MatchSchedule entries.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.View
{
	public interface IMatchListFactory
	{
		MatchListSeperator 						BuildSeperator(DateTime date);
		List<MatchListTableCell> 				SetupMatchCells(List<MatchSchedule> matches);
	}
}
