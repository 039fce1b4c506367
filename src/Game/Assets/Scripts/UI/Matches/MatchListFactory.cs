/*
 * Creates pooled UI rows for the match list: separator rows labelled by date and one cell per
 * match schedule. Separator labels compare the match date to the current time by calendar day. In
 * FTUE they use stage words (current, past, upcoming) instead of today, yesterday, tomorrow or a
 * date.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.View
{
	public class MatchListFactory : IMatchListFactory
	{
		[Inject]
		public IAssetPool assetPool { get; set; }

        [Inject]
        public ITimeUtil timeUtil { get; set; }

		[Inject]
		public ILocalizationService localizationService { get; set; }

		[Inject]
		public IAssetsCache assetsCache { get; set; }

		[Inject]
		public IUserController UserController { get; set; }

		[Inject]
		public IMatchListTableCellRenderer MatchListTableCellRenderer { get; set; }

		[Inject]
		public IAmateurLeagueModel AmateurLeagueModel { get; set; }

		public MatchListSeperator BuildSeperator(DateTime date)
		{
		    DateTime now = timeUtil.CurrentTime;
			MatchListSeperator seperator = null;

			bool isFtue = UserController.IsFTUE();

			// Days are compared through their short date strings, so the time of day is ignored;
			// only the current day gets isToday and the blue background.
			if (date.ToShortDateString() == now.ToShortDateString())
			{
			    seperator = SetupSeperator(localizationService.GetText(isFtue ? "matchlist_current" : "today").ToUpper(), isToday: true);
			}
			else
			{
				// Adding one day to the match date and matching today means the match was
				// yesterday.
				DateTime sameDayNextDate = date.AddDays(1);

				if (sameDayNextDate.ToShortDateString() == now.ToShortDateString())
				{
					seperator = SetupSeperator(localizationService.GetText(isFtue ? "matchlist_past" : "yesterday").ToUpper());
				}
				else if (date.ToShortDateString() == now.AddDays(1).ToShortDateString())
				{
					seperator = SetupSeperator(localizationService.GetText(isFtue ? "matchlist_upcoming" : "tomorrow").ToUpper());
				}
                else {
                    // This branch is not upper-cased or localized: FTUE shows the literal
                    // "upcoming", otherwise a weekday, month and day built from the date's format
                    // string.
                    seperator = SetupSeperator(isFtue ? "upcoming": date.ToString("ddddddddd MMM d"));
                }
			}
		    return seperator;
		}

		/// <summary>
		/// Returns one pooled cell per schedule, in input order; an empty list gives an empty
		/// result.
		/// </summary>
		public List<MatchListTableCell> SetupMatchCells(List<MatchSchedule> matches)
		{
			List<MatchListTableCell> cells = new List<MatchListTableCell>();

			foreach (MatchSchedule matchSchedule in matches)
			{
				cells.Add(SetupMatchDataCell(matchSchedule));
			}

			return cells;
		}
			
		private MatchListTableCell SetupMatchDataCell(MatchSchedule matchSchedule)
		{
			// The pooled object must carry a MatchListTableCell component, since the result is
			// used without a null check.
			GameObject cellPrefab = assetPool.GetFromPool("Matches/MatchListCell");
            MatchListTableCell cell = cellPrefab.GetComponent<MatchListTableCell>();
            MatchListTableCellRenderer.Render(matchSchedule, cell, false);

			return cell;
		}

		private MatchListSeperator SetupSeperator(string label, bool isToday = false)
		{
			GameObject cellPrefab = assetPool.GetFromPool("Matches/MatchListSeperator");
			MatchListSeperator seperator = cellPrefab.GetComponent<MatchListSeperator>();

			seperator.isToday = isToday;
			seperator.seperatorLabel.text = label;
			seperator.background.color = isToday ? Constants.COLOR_MATCHES_BLUE_SEPARATOR : Constants.COLOR_MATCHES_DARK_SEPARATOR;

			return seperator;
		}
	}
}
