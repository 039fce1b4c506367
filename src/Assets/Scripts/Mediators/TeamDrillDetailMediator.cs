/*
 * Runs a popup where the user picks a drill type, sees the lineup and bench players it affects
 * with a star preview of their result, heals injured players and starts the drill. Toggle cells
 * are built once when the view loads. Player cells come from the asset pool and go back to it
 * whenever the selection changes or the view disappears. Each choice, from the payload on appear
 * or from a toggle, sets _selectedDrillType and then rebuilds the list. The drill button records
 * the next drill time and opens the execution view with that type.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
    public class TeamDrillDetailMediator : Mediator<TeamDrillDetailView>
    {
	    [Inject] public IAssetsCache                   AssetsCache { get; set; }
	    [Inject] public IDrillModel                    DrillModel { get; set; }
	    [Inject] public ITrainingManager               TrainingManager { get; set; }
	    [Inject] public IUserTeam                      UserTeam { get; set; }
	    [Inject] public ILevelUtil                     LevelUtil { get; set; }
	    [Inject] public IAssetPool                     AssetPool { get; set; }
	    [Inject] public IStarRatingRenderer            StarRatingRenderer { get; set; }
	    [Inject] public ITimeUtil                      TimeUtil { get; set; }
	    [Inject] public ITrackingService               TrackingService { get; set; }
	    [Inject] public TryHealInjuredPlayerSignal     TryHealInjuredPlayerSignal { get; set; }
	    [Inject] public IInjuryUtil                    InjuryUtil { get; set; }
	    [Inject] public IAssetNameHelper               AssetNameHelper { get; set; }
	    [Inject] public ILocalizationHelper            LocalizationHelper { get; set; }

		/// <summary>
		/// Read by UpdateExpectedDrillLevelProgress and OnDrillButtonClicked, so it must be
		/// assigned before the player list is rebuilt.
		/// </summary>
		private DrillType                              _selectedDrillType;

		private List<PlayerDrillCell>                  _playerCells = new List<PlayerDrillCell>();
		/// <summary>
		/// Links each shown cell to the player data it renders; HandleHealClicked reads an entry
		/// and replaces it with fresh data after a heal, and a reused pooled cell simply overwrites
		/// its key.
		/// </summary>
		private Dictionary<PlayerDrillCell, TeamPlayerData> _cellToPlayerMapping = new Dictionary<PlayerDrillCell, TeamPlayerData>();
		private List<DrillOptionToggleCell>            _drillOptionToggles = new List<DrillOptionToggleCell>();
		/// <summary>
		/// Keeps the exact delegate added to each injured cell's CureButton so that same instance
		/// can be unsubscribed; healthy players get no entry.
		/// </summary>
		private Dictionary<PlayerDrillCell, System.Action> _healHandlers = new Dictionary<PlayerDrillCell, System.Action>();

		public override MediatorType MediatorType { get { return MediatorType.Popup; } }

        public override void OnViewDidLoad()
        {
			// Toggles are created once per view load in this order, not on every appear.
			AddDrillCellOptionToggles(DrillType.generic, DrillType.center, DrillType.defensive, DrillType.offensive);
        }

		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();

			// The payload is unboxed as a DrillType; with no payload the popup opens on generic.
			var startDrilltype = payload != null ? (DrillType) payload : DrillType.generic;
			UpdateSelectedDrillType(startDrilltype);
			// Runs before the toggle listeners are attached, so setting isOn here does not trigger
			// a second list rebuild.
			RefreshActiveToggles();

			view.CancelButton.onClick.AddListener(OnCancelButtonClicked);
			view.DrillButton.onClick.AddListener(OnDrillButtonClicked);

			// Within the toggle group a switch fires an off event on the old toggle and an on
			// event on the new one; only the on event for a different type rebuilds the list, so
			// each switch rebuilds once.
			_drillOptionToggles.ForEach(x => x.Toggle.onValueChanged.AddListener((isOn) => {
				if (isOn && x.DrillType != _selectedDrillType)
				{
					UpdateSelectedDrillType(x.DrillType);
				}
			}));

			TrackingService.TrackEvent("drill_detail", new object[] {_selectedDrillType.ToString()});
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();
			
		    view.CancelButton.onClick.RemoveListener(OnCancelButtonClicked);
		    view.DrillButton.onClick.RemoveListener(OnDrillButtonClicked);

		    // Removes every listener on these toggles, not only the ones added in
		    // OnViewWillAppear.
		    _drillOptionToggles.ForEach(x => x.Toggle.onValueChanged.RemoveAllListeners());
		    // Returns all player cells to the pool so the next appear starts from an empty list.
		    RemovePlayerCellsFromList();
		}

		public override void UpdateLocalization()
		{
		    view.LineupLabel.text = localization.GetText("teamdrill_active_header");
		    view.BenchLabel.text = localization.GetText("teamdrill_bench_header");
		    view.DrillButton.GetLabel().text = localization.GetText("teamdrill_button_drill");
		    view.CancelButton.GetLabel().text = localization.GetText("button_cancel");
		    view.TeamDrillsLabel.text = localization.GetText("teamdrill_drills_label");
		}

		#region helper

		private void AddDrillCellOptionToggles(params DrillType[] drillTypes)
		{
			foreach (var drillType in drillTypes)
			{
				var drillOptionToggle = AssetPool.GetFromPool<DrillOptionToggleCell>("Training/Drills/DrillOptionToggleCell");
				drillOptionToggle.GetComponent<RectTransform>().SetParentAndReset(view.DrillTypeTogglesHorizontalList.transform);

				drillOptionToggle.DrillType = drillType;
				drillOptionToggle.DrillTypeLabel.text = LocalizationHelper.GetTextForDrillType(drillType, true);
				drillOptionToggle.DrillTypeIcon.sprite = AssetsCache.GetSpriteByName(AssetNameHelper.GetIconForDrillType(drillType));
				drillOptionToggle.Toggle.SetToggleGroup(view.DrillTypeToggleGroup);

				_drillOptionToggles.Add(drillOptionToggle);
			}
		}

		private void UpdateSelectedDrillType(DrillType drillType)
		{
			_selectedDrillType = drillType;
			// The affected positions are fetched for the new type, and the old cells are cleared
			// before the new list is built.
			var affectedPlayers = DrillModel.GetAffectedPlayersForDrill(_selectedDrillType);
			UpdateTopBar();

			RemovePlayerCellsFromList();
			UpdatePlayerList(affectedPlayers);
		}

		private void RemovePlayerCellsFromList()
		{
			// Each heal handler is detached before its cell returns to the pool; otherwise a
			// reused cell would still call HandleHealClicked for this mediator.
			foreach (var playerCell in _playerCells)
			{
				System.Action healHandler;
				if (_healHandlers.TryGetValue(playerCell, out healHandler))
				{
					playerCell.CureButton.OnConfirmClicked -= healHandler;
				}
				AssetPool.ReturnToPool(playerCell.gameObject);
			}

			_playerCells.Clear();
			_healHandlers.Clear();
		}

		private void UpdatePlayerList(List<PlayerTypes> affectedPlayers)
		{
			var activePlayerData = UserTeam.ActivePlayerData();
			var benchPlayerData  = UserTeam.BenchPlayerData();

			// SetParent adds cells as last children, so this order gives lineup separator, active
			// players, bench separator, then bench players.
			view.LineupSeperator.SetAsFirstSibling();
			AddPlayersToList(affectedPlayers, activePlayerData);

			view.BenchSeperator.SetAsLastSibling();
			AddPlayersToList(affectedPlayers, benchPlayerData);

			// A normalized vertical position of 1 is the top of a ScrollRect; the list tweens
			// there over 0.3 seconds after each rebuild.
			view.PlayerScrollList.DOVerticalScrollTo(1f, 0.3f);
		}

		private void AddPlayersToList(List<PlayerTypes> affectedPlayers, IList<TeamPlayerData> players)
		{
			// Keeps only players whose position is in affectedPlayers, so each drill type shows
			// its own subset.
			var filterByPossitionsListTodisplay = UserTeam.PlayerDataFilteredByTypes(players, affectedPlayers);
			
			foreach (var player in filterByPossitionsListTodisplay)
			{
				var playerCellObject = AssetPool.GetFromPool("Training/Drills/PlayerDrillCell");
				var playerCell = playerCellObject.GetComponent<PlayerDrillCell>();
				UpdatePlayerCellWithPlayer(playerCell, player);

				// The cell keeps its world position when reparented, which can leave a scale
				// picked up from the parent, so local scale is reset to one.
				playerCellObject.transform.SetParent(view.PlayerScrollList.content, true);
				playerCellObject.transform.localScale = Vector3.one;
				_playerCells.Add(playerCell);
				_cellToPlayerMapping[playerCell] = player;

				// Only injured players (injured > 0) get a heal handler.
				if (player.injured <= 0)
				{
					continue;
				}

				// playerCell is declared inside the loop, so each lambda captures its own cell.
				_healHandlers[playerCell] = () => { HandleHealClicked(playerCell);};
				playerCell.CureButton.OnConfirmClicked += _healHandlers[playerCell];
			}
		}

		private void HandleHealClicked(PlayerDrillCell playerCell)
		{
			// The stored player is passed to the heal signal. On success, the callback reloads the
			// player by ID from UserTeam and re-renders the cell, so a healed player switches from
			// the injury panel to the rating preview.
			var originalPlayer = _cellToPlayerMapping[playerCell];
			TryHealInjuredPlayerSignal.Dispatch(originalPlayer, () =>
			{
				_cellToPlayerMapping[playerCell] = UserTeam.PlayerByID(_cellToPlayerMapping[playerCell].ID);
				UpdatePlayerCellWithPlayer(playerCell, _cellToPlayerMapping[playerCell]);
				ViewManager.OpenView(ViewType.modal_success, localization.GetText("squad_recover_recovered_player"));
			}, "heal_player_team_drills");
		}

		private void UpdatePlayerCellWithPlayer(PlayerDrillCell cell, TeamPlayerData player)
		{
			cell.PlayerPosition.Setup(player.position, true);
			cell.PlayerNameLabel.text = player.lastName;
			cell.PlayerAgeLabel.text = localization.GetText("player_age", player.ageData.age);

			if (player.injured > 0)
			{
				// The same number is shown as the days label and as the cure button cost; for
				// example, 3 shows the plural days text and a cost of "3".
				var requiredInjuryTokens = InjuryUtil.RequiredInjuryTokenForPlayer(player);
				SetPlayerInjured(cell, requiredInjuryTokens);
			}
			else
			{
				SetPlayerInjured(cell, 0);
				SelectProgressBar(cell, player);
			}
		}

		/// <summary>
		/// An injuredFor of 0 means healthy: the rating bar shows, the injury icon, label and panel
		/// are hidden, and the cost text is empty.
		/// </summary>
		private void SetPlayerInjured(PlayerDrillCell cell, int injuredFor)
		{
			ShowLevelProgressBar(cell, injuredFor == 0);
			cell.LevelRatingBar.gameObject.SetActive(injuredFor == 0);
			cell.InjuredIcon.gameObject.SetActive(injuredFor != 0);
			cell.InjuredFor.gameObject.SetActive(injuredFor != 0);

		    var singularPlural = new LocalizationSingularPlural("squad_injured_player_day", "squad_injured_player_days");
			cell.InjuredFor.text = localization.GetText(singularPlural, injuredFor);

			// The cure button is set up for every cell, healthy or injured, because pooled cells
			// may keep an earlier player's state.
			cell.CureButton.Configure(localization.GetText("teamdrill_heal_player"),
			                          AssetsCache.GetSpriteByName(AssetNameHelper.GetEconomyIconName(EconomyType.healing_tokens)));
			cell.CureButton.SetCost((injuredFor != 0) ? injuredFor.ToString() : string.Empty);

			cell.InjuryPanel.gameObject.SetActive(injuredFor != 0);
		}

		private void SelectProgressBar(PlayerDrillCell cell, TeamPlayerData player)
		{
			ShowLevelProgressBar(cell, true);
			UpdateExpectedDrillLevelProgress(cell, player);
		}

		private void ShowLevelProgressBar(PlayerDrillCell cell, bool show)
		{
			cell.LevelRatingBar.gameObject.SetActive(show);
		}

		private void UpdateExpectedDrillLevelProgress(PlayerDrillCell cell, TeamPlayerData player)
		{
			// XP depends on the player's position and the selected drill; LevelUtil turns that
			// gain into an expected training result, which is drawn as the preview stars.
			var xp = DrillModel.GetXpForPlayerAndDrill(player.position, _selectedDrillType);
			var expected = LevelUtil.GetTrainingResultFromXpGain(player, xp);
			StarRatingRenderer.Render(cell.LevelRatingBar, player, expected, true);
		}

		private void UpdateTopBar()
		{
			// This overload is called without the extra boolean that the toggle labels use.
			var hasDrillType = LocalizationHelper.GetTextForDrillType(_selectedDrillType);
			view.TopDrillNameLabel.text = hasDrillType;
		}

		public void OnCancelButtonClicked()
		{
			ViewManager.CloseView(this, null, CloseType.Cancel);
		}

		public void OnDrillButtonClicked()
		{
			// The next drill time is set DRILL_TIMEOUT seconds after the current time from
			// TimeUtil, before this popup closes and the execution view opens.
			TrainingManager.NextDrillAt = TimeUtil.CurrentTime.AddSeconds(Constants.DRILL_TIMEOUT);
			ViewManager.CloseView(this, null, CloseType.Ok);
			// The selected type becomes the execution view's payload.
			ViewManager.OpenView(ViewType.team_drills_execution, _selectedDrillType);
		}

		private void RefreshActiveToggles()
		{
			foreach (var toggleCell in _drillOptionToggles)
		    {
				// Only the toggle whose type matches the selection is turned on; the rest are
				// turned off.
				toggleCell.Toggle.isOn = _selectedDrillType == toggleCell.DrillType;
			}
		}

		#endregion
    }
}
