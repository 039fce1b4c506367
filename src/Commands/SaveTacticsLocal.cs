/*
 * Stores the chosen tactic in the tactics model, persists the game state and shows a success
 * modal. When the modal closes, if the active FTUE task is tactic selection, the command
 * dispatches task completion and releases in its callback; otherwise it releases at once.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using System;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Localization;
	using Alsanor.RoadToGlory.Tracking;
	using Alsanor.RoadToGlory.LocalStorage;

	using Alsanor.RoadToGlory.Ftue;
	using Alsanor.RoadToGlory.View;
	using UnityEngine;

	public class SaveTacticsLocal : Command
	{
		[Inject] public TacticsType SelectedTactic { get; set; }

		[Inject] public ITacticsModel TacticModel { get; set; }
		[Inject] public ITaskManager TaskManager { get; set; }
		[Inject] public ILocalStorage Storage { get; set; }
		[Inject] public IViewManager ViewManager { get; set; }
		[Inject] public ILocalizationService Localization { get; set; }

		[Inject] public CompleteActiveTaskSignal CompleteActiveTaskSignal { get; set; }

		public override void Execute ()
		{
			// Retained up front because Release happens only from OnSuccessClosed, after the modal
			// has been dismissed.
			Retain ();
			TacticModel.SetSelectedTacticByType(SelectedTactic);


			Storage.PersistGamestate ();
				

			string message = this.Localization.GetText("tactic_saved");
			ViewManager.OpenView(ViewType.modal_success, message, OnSuccessClosed);

		}

		/// <summary>
		/// GetActiveTask is dereferenced directly, so an active task must exist by the time the
		/// modal closes.
		/// </summary>
		void OnSuccessClosed(object payload) {
			// ftue
			if (TaskManager.GetActiveTask().Type == TaskType.task_select_tactic) {
				CompleteActiveTaskSignal.Dispatch (delegate() {
					Release();
				});
			} else {
				Release();
			}
		}

	}
}
