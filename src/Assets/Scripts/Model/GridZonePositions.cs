/*
 * Lookup tables that give the grid cells for each player type, keyed by how many players of that
 * type a formation fields. x runs across the pitch, from 1 for left-side types to 5 for right-side
 * types. y runs from 1 for strikers to 6 for the goalkeeper. ZoneForType maps a PlayerTypes value
 * to its table, and GetPositionsForZone picks the list for a player count. When either lookup
 * fails, it logs a message and returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.RoadToGlory.Teams;


public class GridZonePositions {

	/// <summary>
	/// Centre zones spread out from column 3: one player sits at x 3, two at x 2 and 4, and three,
	/// where supported, fill 2 to 4.
	/// </summary>
	private Dictionary<int,List<GridPoint>>STRZone = new Dictionary<int, List<GridPoint>> () {
		{1,new List<GridPoint>{new GridPoint(3,1) }},
		{2,new List<GridPoint>{new GridPoint(2,1),new GridPoint(4,1) }},
		{3,new List<GridPoint>{new GridPoint(2,1),new GridPoint(3,1),new GridPoint(4,1) }}
	};

	private Dictionary<int,List<GridPoint>>AMCZone = new Dictionary<int, List<GridPoint>> () {
		{1,new List<GridPoint>{new GridPoint(3,2) }},
		{2,new List<GridPoint>{new GridPoint(2,2),new GridPoint(4,2) }}
	};
	
	private Dictionary<int,List<GridPoint>>MCZone = new Dictionary<int, List<GridPoint>> () {
		{1,new List<GridPoint>{new GridPoint(3,3) }},
		{2,new List<GridPoint>{new GridPoint(2,3),new GridPoint(4,3) }},
		{3,new List<GridPoint>{new GridPoint(2,3),new GridPoint(3,3),new GridPoint(4,3) }}
	};
	
	private Dictionary<int,List<GridPoint>>DMCZone = new Dictionary<int, List<GridPoint>> () {
		{1,new List<GridPoint>{new GridPoint(3,4) }},
		{2,new List<GridPoint>{new GridPoint(2,4),new GridPoint(4,4) }}
	};
	
	private Dictionary<int,List<GridPoint>>CBZone = new Dictionary<int, List<GridPoint>> () {
		{1,new List<GridPoint>{new GridPoint(3,5) }},
		{2,new List<GridPoint>{new GridPoint(2,5),new GridPoint(4,5) }},
		{3,new List<GridPoint>{new GridPoint(2,5),new GridPoint(3,5),new GridPoint(4,5) }}
	};
	
	/// <summary>
	/// Wide zones have only a count of 1, yet they list two cells on the same flank in adjacent
	/// rows; asking for 2 logs a warning and returns null.
	/// </summary>
	private Dictionary<int,List<GridPoint>>LWZone = new Dictionary<int, List<GridPoint>> () {
		{1,new List<GridPoint>{new GridPoint(1,3),new GridPoint(1,2) }}
	};
	
	private Dictionary<int,List<GridPoint>>LBZone = new Dictionary<int, List<GridPoint>> () {
		{1,new List<GridPoint>{new GridPoint(1,5),new GridPoint(1,4) }}
	};
	
	private Dictionary<int,List<GridPoint>>RWZone = new Dictionary<int, List<GridPoint>> () {
		{1,new List<GridPoint>{new GridPoint(5,3),new GridPoint(5,2) }}
	};
	
	private Dictionary<int,List<GridPoint>>RBZone = new Dictionary<int, List<GridPoint>> () {
		{1,new List<GridPoint>{new GridPoint(5,5),new GridPoint(5,4) }}
	};
	
	private Dictionary<int,List<GridPoint>>GKZone = new Dictionary<int, List<GridPoint>> () {
		{1,new List<GridPoint>{new GridPoint(3,6) }}
	};
	
	public List<GridPoint>GetPositionsForZone(int amountOfPlayers,PlayerTypes type){
		Dictionary<int,List<GridPoint>>zone = ZoneForType(type);
		if(zone!=null){
			if(zone.ContainsKey(amountOfPlayers)){
				// Returns the table's own list instance, so changing it changes the result of
				// every later call on this object.
				return zone[amountOfPlayers];
			}else{
				Debug.LogWarning(" ZONE DOES NOT SUPPORT "+amountOfPlayers+" "+type);
			}
		}else{
			Debug.LogError(" NO ZONE INFO FOUND");
		}
		return null;
	}
	
	
	public Dictionary<int,List<GridPoint>>ZoneForType(PlayerTypes type){
		Dictionary<int,List<GridPoint>>zone = null;
		// Types without a case leave zone null, which GetPositionsForZone logs as an error.
		switch(type){
		case PlayerTypes.STR:
			zone = STRZone;
			break;
		case PlayerTypes.AMC:
			zone =AMCZone;
			break;
		case PlayerTypes.MC:
			zone= MCZone;
			break;
		case PlayerTypes.DMC:
			zone = DMCZone;
			break;
		case PlayerTypes.CB:
			zone = CBZone;
			break;
		case PlayerTypes.LW:
			zone = LWZone;
			break;
		case PlayerTypes.LB:
			zone = LBZone;
			break;
		case PlayerTypes.RW:
			zone = RWZone;
			break;
		case PlayerTypes.RB:
			zone = RBZone;
			break;
		case PlayerTypes.GK:
			zone = GKZone;
			break;
		}
		return zone;
	}

}
