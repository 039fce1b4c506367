/*
 * Pays tokens to end a player's card-training wait. The cost comes from the card training utility,
 * and the next training time is set one second before now so it is already due. The game state is
 * then persisted and the team update dispatched.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Util;
	using Alsanor.RoadToGlory.Teams;
	using Alsanor.RoadToGlory.Tracking;
	using Alsanor.RoadToGlory.LocalStorage;

	public class SkipCardTimeoutLocal:Command
	{
		[Inject]
		public TeamPlayerData Player { get; set;}

		[Inject]
		public IUserTeam UserTeam { get; set;}

		[Inject]
		public IEconomyModel EconomyModel { get; set;}

		[Inject]
		public ITimeUtil TimeUtil { get; set; }

		[Inject]
		public ILocalStorage Storage { get; set; }

		[Inject]
		public ICardTrainingUtil CardTrainingUtil { get;set; }

		public override void Execute() {
			// The cost is computed before nextCardTraining is changed, so the utility sees the
			// player's wait as it stood.
			int cost = CardTrainingUtil.TokenCostToSkipTraining(Player);
			EconomyModel.token -= cost;
			Player.nextCardTraining = TimeUtil.CurrentTime.AddSeconds(-1);
			Storage.PersistGamestate ();
			UserTeam.DispatchTeamUpdated ();
		}
	}
}
