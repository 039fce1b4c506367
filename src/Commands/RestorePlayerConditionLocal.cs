/*
 * Spends one resting token to raise a single player's condition by the fixed rest amount, persists
 * the game state, notifies listeners of the team change, and then calls OnSuccess if one was
 * injected.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using System;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Teams;
	using Alsanor.RoadToGlory.Util;
	using Alsanor.RoadToGlory.Parser;
	using Alsanor.RoadToGlory.LocalStorage;

	public class RestorePlayerConditionLocal : Command
	{

		[Inject] public IEconomyModel economy { get; set; }
		[Inject] public IUserTeam UserTeam { get; set; }
		[Inject] public ILocalStorage Storage { get; set; }
		[Inject] public Action OnSuccess { get; set; }

		[Inject] public TeamPlayerData Player { get; set; }

		public override void Execute ()
		{
			economy.restingTokens -= 1;
			Player.condition += Constants.CONDITION_TOKEN_RESTAMOUNT;
			Storage.PersistGamestate ();

			UserTeam.DispatchTeamUpdated ();
			// The null check lets the command run with no callback injected; the command completes
			// synchronously either way.
			if (OnSuccess != null) {
				OnSuccess ();
			} 
		}

	}
}
