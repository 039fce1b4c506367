/*
 * Spends training cards on one player. The XP of every listed card is summed and applied to the
 * player, one card is removed per list entry, and then state is persisted and the team update
 * dispatched. A success modal follows. When it closes, the command completes the active FTUE task
 * if that task is card training, releasing in that callback, or otherwise releases immediately.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using System;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Teams;
	using Alsanor.RoadToGlory.Tracking;
	using System.Collections.Generic;
	using Alsanor.RoadToGlory.View;
	using Alsanor.RoadToGlory.Localization;
	using Alsanor.RoadToGlory.Ftue;
	using Alsanor.RoadToGlory.LocalStorage;

	public class UseCardsLocal : Command
	{
		[Inject] public TeamPlayerData TeamPlayerData { get; set; }
		[Inject] public List<CardType> Cards { get; set; }

		[Inject] public ITaskManager TaskManager { get; set; }
		[Inject] public ICardModel CardModel { get; set; }
		[Inject] public IUserTeam UserTeam { get; set; }
		[Inject] public ILevelUtil LevelUtil { get; set; }
		[Inject] public ILocalStorage Storage { get; set; }
		[Inject] public IViewManager ViewManager { get; set; }
		[Inject] public ILocalizationService Localization { get; set; }

		[Inject] public CompleteActiveTaskSignal CompleteActiveTaskSignal { get; set; }

		public override void Execute ()
		{
			// Retained first because every path ends in Release from OnSuccessClosed, after the
			// modal is dismissed.
			Retain ();

			StatXpGain xpToAdd = GetXpForCards (Cards);
			LevelUtil.ApplyXpToPlayer (TeamPlayerData, xpToAdd);
			// Removal runs once per list entry, so a type listed twice removes two cards of that
			// type; each removal calls AddCardOfType with -1.
			RemoveCards (Cards);
			Storage.PersistGamestate ();

			UserTeam.DispatchTeamUpdated ();

			ViewManager.OpenView (ViewType.modal_success, this.Localization.GetText("player_training_cards_applied"), 
				OnSuccessClosed);

		}

		/// <summary>
		/// GetActiveTask is dereferenced directly, so an active task must exist when the modal
		/// closes.
		/// </summary>
		void OnSuccessClosed(object payload) {
			// ftue
			if (TaskManager.GetActiveTask().Type == TaskType.task_card_training) {
				CompleteActiveTaskSignal.Dispatch (delegate() {
					Release();
				});
			} else {
				Release();
			}
		}

		private void RemoveCards (IEnumerable<CardType> cards)
		{
			foreach (CardType card in cards) {
				CardModel.AddCardOfType(card, -1);
			}
		}

		/// <summary>
		/// Sums with the StatXpGain + operator, starting from a newly constructed value; an empty
		/// list returns that starting value unchanged.
		/// </summary>
		private StatXpGain GetXpForCards (IEnumerable<CardType> cards)
		{
			StatXpGain sum = new StatXpGain ();

			foreach (CardType cardType in cards) {
				StatXpGain xpFromStat = CardModel.GetXpForCardType (cardType);
				sum += xpFromStat;
			}
			return sum;
		}
	}
}
