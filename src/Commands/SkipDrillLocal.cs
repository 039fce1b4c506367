/*
 * Pays tokens to end the drill cooldown: the training manager's skip cost is deducted, NextDrillAt
 * is moved one second into the past so a drill is due now, and the game state is persisted.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using Alsanor.RoadToGlory.Models;
	using UnityEngine;
	using Alsanor.RoadToGlory.Tracking;
	using Alsanor.RoadToGlory.Util;
	using Alsanor.RoadToGlory.Teams;
	using Alsanor.RoadToGlory.View;
	using Alsanor.RoadToGlory.Localization;
	using Alsanor.RoadToGlory.LocalStorage;

	public class SkipDrillLocal : Command
	{
		[Inject]
		public ITrainingManager trainingManager { get; set; }

		[Inject]
		public ITimeUtil timeUtil { get; set; }

		[Inject]
		public IEconomyModel economy { get; set;}

		[Inject]
		public ILocalStorage Storage { get; set; }

		public override void Execute ()
		{
			// The cost is taken before NextDrillAt is reset, so it is computed while the old
			// cooldown is still in place.
			economy.token -= trainingManager.TokenCostToSkipCooldown ();
			trainingManager.NextDrillAt = timeUtil.CurrentTime.AddSeconds (-1);

			Storage.PersistGamestate ();
		}
	}
}
