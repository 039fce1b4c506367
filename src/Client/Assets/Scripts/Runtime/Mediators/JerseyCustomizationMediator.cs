/*
 * Lets the user pick home and away jerseys from a grid of cells supplied by the jersey cell
 * provider. On appear, each cell gets click handlers and is added to the grid. On disappear the
 * cells go back to the provider, whose return step clears those handlers. Choosing a role
 * dispatches a kit change signal, and the local customization data and cell highlights update only
 * in its success callback.
 */
namespace Alsanor.RoadToGlory.Mediators
{
	using Assets;
	using UI;
	using Models;
	using RoadToGlory.User;
	using View;
	using Tracking;

	public class JerseyCustomizationMediator : Strange.Mediators.Mediator<JerseyCustomizationView>
	{
		[Inject]
		public IJerseyGridCellProvider GridCellProvider { get; set; }

		[Inject]
		public IUserCustomizationData UserCustomizationData { get; set; }

		[Inject]
		public ChangeKitCustomizationsSignal ChangeKitCustomizations { get; set; }

		[Inject]
		public ITrackingService TrackingService { get; set; }

		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();
			GridCellProvider.Assets.ForEach(cell => {
				cell.OnCellClick += HandleJerseyCellClicked;
				cell.OnAwayClicked += HandleCellAwayClicked;
				cell.OnHomeClicked += HandleCellHomeClicked;
				cell.OnCancelClicked += HandleCellCancelClicked;

				view.CustomizationKitGrid.AddCell(cell);
			});
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();

			GridCellProvider.ReturnAssets();
		}

		private void HandleJerseyCellClicked(JerseyGridCell cell)
		{
			// Opens the home/away overlay on the clicked cell and closes it on every other cell,
			// matched by Id, so at most one overlay shows at a time.
			GridCellProvider.Assets.ForEach(gridCell => gridCell.ShowHomeOrAwayOverlay(cell.Id == gridCell.Id));
		}

		private void HandleCellCancelClicked(JerseyGridCell cell)
		{
			cell.ShowHomeOrAwayOverlay(false);
		}

		private void HandleCellHomeClicked(JerseyGridCell cell)
		{
			if (cell.Id == UserCustomizationData.HomeJerseyId)
			{
				cell.ShowHomeOrAwayOverlay(false);
				return;
			}

			// Picking the current away jersey as home swaps the two. With home 3 and away 5,
			// choosing 5 as home dispatches home 5 and away 3.
			var awayId = UserCustomizationData.AwayJerseyId;
			if (awayId == cell.Id)
			{
				awayId = UserCustomizationData.HomeJerseyId;
			}
			cell.ShowHomeOrAwayOverlay(false);
			DispatchJerseyChange(cell.Id, awayId);
			TrackingService.TrackCustomizations(CustomizationTrackingType.HomeJersey, cell.Id);
		}

		private void HandleCellAwayClicked(JerseyGridCell cell)
		{
			if (cell.Id == UserCustomizationData.AwayJerseyId)
			{
				cell.ShowHomeOrAwayOverlay(false);
				return;
			}

			// This mirrors the home case. With home 3 and away 5, choosing 3 as away dispatches
			// home 5 and away 3.
			var homeId = UserCustomizationData.HomeJerseyId;
			if (homeId == cell.Id)
			{
				homeId = UserCustomizationData.AwayJerseyId;
			}
			cell.ShowHomeOrAwayOverlay(false);
			DispatchJerseyChange(homeId, cell.Id);
			TrackingService.TrackCustomizations(CustomizationTrackingType.AwayJersey, cell.Id);
		}

		private void DispatchJerseyChange(int homeId, int awayId)
		{
			var customizationKitVo = new User.CustomizationKitVo();
			customizationKitVo.Emblem = UserCustomizationData.EmblemId;
			customizationKitVo.HomeTeamJersey = homeId;
			customizationKitVo.AwayTeamJersey = awayId;
			// User data is written only once the change succeeds, and then RefreshAssets redraws
			// the home/away labels and highlights. On error, nothing local changes.
			customizationKitVo.SuccessHandler = () =>
			{
				UserCustomizationData.HomeJerseyId = homeId;
				UserCustomizationData.AwayJerseyId = awayId;
				GridCellProvider.RefreshAssets();
				ViewManager.OpenView(View.ViewType.modal_success, localization.GetText("customization_jersey_change_success"));
			};
			customizationKitVo.ErrorHandler = error =>
			{
				ViewManager.OpenView(View.ViewType.modal_failure, error.Message);
			};
			ChangeKitCustomizations.Dispatch(customizationKitVo);
		}

	}
}
