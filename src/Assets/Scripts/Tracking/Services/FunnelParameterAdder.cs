/*
 * Builds the parameter dictionary for a funnel step: its name, number and team level, plus
 * optional extra arguments stored as st1, st2 and so on in order.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Tracking
{
	public class FunnelParameterAdder : IFunnelParameterAdder
	{
		[Inject]
		public ITeamUtil TeamUtil { get; set; }

		[Inject]
		public IUserTeam UserTeam { get; set; }

		public Dictionary<string, object> AddParameters(string stepName, object[] args = null)
		{
			Dictionary<string, object> funnelData = new Dictionary<string, object>();
			funnelData["step_name"] = stepName;

			// The first three characters must be digits; for example, "051_01enter_matches" gives
			// step number 51.
			int stepNumber = int.Parse(stepName.Substring(0, 3));
			funnelData["step_number"] = stepNumber;
			funnelData["tlevel"] = TeamUtil.RoundedLevelForTeam(UserTeam.ActivePlayerData());

			if (args != null)
			{
				int index = 1;
				foreach (var arg in args) 
				{
					funnelData.Add("st" + index, arg);
					index++;
				}
			}

			return funnelData;
		}
	}
}
