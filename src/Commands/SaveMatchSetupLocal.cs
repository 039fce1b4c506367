/*
 * Executing this command only writes an error message to the Unity log; it touches no model or
 * storage.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using Alsanor.RoadToGlory.Models;
	using UnityEngine;
	using Alsanor.RoadToGlory.Parser;
	using Alsanor.RoadToGlory.Net.Http;

	public class SaveMatchSetupLocal : Command
	{
		public override void Execute () {
			Debug.LogError("Not Implemented");
		}
	}
}
