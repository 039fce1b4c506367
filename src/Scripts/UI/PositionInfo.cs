/*
 * Tags a scene object with a player position type.
 */
namespace Alsanor.RoadToGlory.UI
{
	using Teams;
	using UnityEngine;
	
	public class PositionInfo : MonoBehaviour
	{
		public PlayerTypes type;
	}
}
