/*
 * Builds sponsor tracking data whose sp_id joins the sponsor's category and type with an
 * underscore, plus the given action.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Tracking
{
	public class SponsorParameterAdder : ISponsorParameterAdder
	{
		public  Dictionary<string, object> AddParameters(SponsorConfig sponsor, string action)
		{
			string sponsorId = sponsor.SponsorCategory + "_" + sponsor.SponsorType;
			Dictionary<string, object> sponsorData = new Dictionary<string, object>();
			sponsorData["action"] = action;
			sponsorData["sp_id"] = sponsorId;

			return sponsorData;
		}
	}
}
