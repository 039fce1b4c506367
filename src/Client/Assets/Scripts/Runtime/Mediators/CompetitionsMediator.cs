/*
 * Drives the competitions screen, which holds a league panel and a cup panel, each run by its own
 * mediator fetched from the mediator factory at registration. Appear and disappear calls are
 * forwarded to those sub-mediators. Each appear also redraws the user's league tier progress and
 * hooks up the tier info button, and disappear unhooks it.
 */
namespace Alsanor.RoadToGlory.Mediators
{
	using System.Collections.Generic;
	using RoadToGlory.Localization;
	using RoadToGlory.Models;
	using RoadToGlory.Tracking;
	using RoadToGlory.Teams;
	using RoadToGlory.UI;
	using UnityEngine;
	using RoadToGlory.User;
	using RoadToGlory.View;
	using Strange.Mediators;

	public class CompetitionsMediator : Strange.Mediators.Mediator<CompetitionsView>
	{
		private LeagueMediator _leagueMediator;
		private CupMediator _cupMediator;

		[Inject]
		public IMediatorFactory MediatorFactory { get; set; }

		[Inject]
		public ILeagueTiersModel LeagueTiersModel { get; set; }

		[Inject]
		public IUserController UserController { get; set; }

		private readonly List<IMediator> _subMediators = new List<IMediator>();

		public override void OnRegister()
		{
			base.OnRegister();

			// The casts assume the factory returns these concrete mediator types for the child
			// views. Both fields must be set before AddSubMediators, which adds them as they are.
			_leagueMediator = (LeagueMediator)MediatorFactory.GetMediator(view.LeagueView);
			_cupMediator = (CupMediator)MediatorFactory.GetMediator(view.CupView);
			AddSubMediators();
		}

		public override void UpdateLocalization()
		{
			view.LeagueHeaderLabel.text = localization.GetText("league_header");
			view.CupHeaderLabel.text = localization.GetText("cup_header");
		}

		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();

			DispatchViewTypeChange(ViewType.competitions);

			// Only sub-mediators whose view has already loaded receive the appear call.
			_subMediators.FindAll(x => x.viewDidLoad).ForEach(mediator => mediator.OnViewWillAppear());

			// Added on every appear and removed on every disappear, so the handler is attached
			// once per visible period.
			view.LeagueTiersInfoButton.onClick.AddListener(HandleLeagueTiersInfoButtonClicked);
			UpdateLeagueTierView();
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();

			_subMediators.ForEach(mediator => mediator.OnViewWillDisappear());

			view.LeagueTiersInfoButton.onClick.RemoveListener(HandleLeagueTiersInfoButtonClicked);
		}

		private void UpdateLeagueTierView()
		{
			// The tier, the progress within it and the tier's level count all derive from the
			// user's current league level.
			var tierOfLeagueLevel = LeagueTiersModel.GetTierForLeagueLevel(UserController.LeagueLevel);
			view.LeagueTierProgressView.UpdateWithData(
				tierOfLeagueLevel,
				LeagueTiersModel.GetTierProgressForLeagueLevel(UserController.LeagueLevel),
				LeagueTiersModel.GetAmountOfLeagueLevelsInTier(tierOfLeagueLevel),
				8);
		}

		private void AddSubMediators()
		{
			_subMediators.Add(_leagueMediator);
			_subMediators.Add(_cupMediator);
		}

		private void HandleLeagueTiersInfoButtonClicked()
		{
			ViewManager.OpenView(ViewType.league_tiers_info);
		}
	}
}
