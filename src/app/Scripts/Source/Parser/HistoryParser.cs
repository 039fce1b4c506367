/*
 * Parses a match history, given as a JSON array of pipe-separated strings, into GameEvents. Each
 * line holds a tick, a home flag, ball coordinates, acting player coordinates, an event type name
 * and optionally three defender coordinates. Each coordinate is a pair of single digits. A ball
 * field shorter than two characters reuses the last longer one. Player and defender points are
 * mapped through GridHelper.PlayingFieldToSetupField.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Game;
using LitJson;
using Alsanor.RoadToGlory.Util;
using System;

namespace Alsanor.RoadToGlory.Parser
{
	public class HistoryParser: IHistoryParser
	{
		public HistoryParser ()
		{
		}

		[Inject]
		public IGridHelper GridHelper { get; set; }

		public List<GameEvent> Parse( LitJson.JsonData json) {

			var events = new List<GameEvent> ();
			// This is the carried-over ball coordinate string; each line whose ball field has two
			// or more characters replaces it.
			string backupForBallCoordinates = "35";
			foreach (string line in json.AsArray) {

                string[] tickParts = line.Split ('|');
				int tick = int.Parse (tickParts [0]);
				// Only the exact string "1" marks the home team.
				bool isHome = tickParts [1] == "1";
				string coordpart = tickParts [2];
				if(coordpart.Length < 2) {
					coordpart = backupForBallCoordinates; 
				}
				else {
					backupForBallCoordinates = coordpart;	
				}
				// The first digit is x and the second is y, so "47" gives the ball (4, 7).
				int ballx = Convert.ToInt32( coordpart.Substring( 0,1)); 
				int bally = Convert.ToInt32( coordpart.Substring( 1,1));

				string coordpart2 = tickParts [3];

				int aktionPoint1 = Convert.ToInt32( coordpart2.Substring( 0,1));
				int aktionPoint2 = Convert.ToInt32( coordpart2.Substring( 1,1));

				var loc = new GridPoint (aktionPoint1, aktionPoint2);

				string eventName = tickParts [4];

				var ev = (GameEventType) Enum.Parse (typeof(GameEventType), eventName);
				var arg = new GridPoint[3];

				// With five parts, the defender slots stay default GridPoints; with more, parts 5
				// to 7 are read, and "0" gives (0, 0) with no mapping.
				if (tickParts.Length > 5) {
					
					for (int i = 5; i < 8; i++) {
						var stringCoords = tickParts [i];
						if (stringCoords != "0") {
							int x = Convert.ToInt32(stringCoords.Substring(0, 1));
							int y = Convert.ToInt32(stringCoords.Substring(1, 1));
							arg[i-5] = new GridPoint(x, y);
							// Home defenders map with Up, while the acting player below maps with
							// Down for home, so the two directions are opposite.
							var playingDirection = isHome ? AttackingDirection.Up : AttackingDirection.Down;
							
							arg[i-5] = GridHelper.PlayingFieldToSetupField(arg[i - 5], playingDirection);
							
							
						} else {
							arg[i-5] = new GridPoint(0, 0);
						}
					}
				}

				var attackingDirection = (isHome)?AttackingDirection.Down:AttackingDirection.Up;
				loc = GridHelper.PlayingFieldToSetupField(loc, attackingDirection);
			    var newEvent = new GameEvent {
					TickId = tick, IsHomeTeam = isHome, Ball = new GridPoint (ballx, bally),
					PlayerPosition = loc, GameEventType
					= ev, DefenderFormations = arg
				};
				events.Add (newEvent);
			}

			return events;
		}
	}
}
