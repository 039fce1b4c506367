/*
 * Records one event at a tick of a simulated match, with side, positions, type and defender
 * formations.
 */
using UnityEngine;

namespace Alsanor.RoadToGlory.Game
{
	public class GameEvent
	{
		public int TickId { get; set; }

		public bool IsHomeTeam { get; set; }

		public GridPoint Ball { get; set; }

		public GridPoint PlayerPosition { get; set; }

		public GameEventType GameEventType { get; set; }

		public GridPoint[] DefenderFormations { get; set; }

		/// <summary>
		/// Maps 500 ticks onto 90 minutes, rounding up: tick 1 gives 1, tick 250 gives 45, tick 0
		/// gives 0.
		/// </summary>
		public int Minute { get { return Mathf.CeilToInt(90 * TickId / 500f); } }
	}
}
