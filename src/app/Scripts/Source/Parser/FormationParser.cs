/*
 * Turns a formation JSON object that maps keys to "x,y" strings into a dictionary of GridPoints,
 * so "2,3" becomes GridPoint(2, 3).
 */
using System.Collections.Generic;
using System;

namespace Alsanor.RoadToGlory.Parser
{
	public class FormationParser : IFormationParser
	{
		public FormationParser (){
		}

		public Dictionary<string, GridPoint> ParseFormation( LitJson.JsonData data) {
			Dictionary<string, GridPoint> parsedFormation	= new Dictionary<string, GridPoint>();
			
			foreach( var item in data.AsDictionary) {
				var key = item.Key;
				var stringPoint = item.Value.ToString();
				// Only the first two comma-separated parts are read, and any extra parts are
				// ignored.
				var coords = stringPoint.Split( new char[]{','});
				var point = new GridPoint( Convert.ToInt32( coords[0]), Convert.ToInt32( coords[1]));
				parsedFormation.Add( key, point);
			}
			return parsedFormation;	
		}

	}
}
