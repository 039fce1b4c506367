/*
 * Runs a popup where the user picks one of five team tactics and previews it on the current
 * formation. When the view appears, listeners are attached and the map of player views is created.
 * Once the view is rendered, the formation is rebuilt, the model's selected tactic is applied and
 * the toggles are synced. Each toggle switching on goes through SetSelectedTactic, which stores
 * the pending choice and redraws the icon, glow grid, arrows, text and buttons. Nothing is saved
 * until OK is pressed with a choice that differs from the model, which dispatches a save signal.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.Mediators
{
    public class TacticsSelectMediator : Mediator<TacticsSelectView>
    {
        [Inject]
        public IAssetsCache AssetCache { get; set; }
        [Inject]
        public ITacticsModel TacticsModel { get; set; }
        [Inject]
        public SaveTacticsSignal SaveTactics { get; set; }
        [Inject]
        public IUserTeam UserTeam { get; set; }
        [Inject]
        public IAssetPool AssetPool { get; set; }
        [Inject]
        public IFormationPlayerViewBuilder FormationPlayerViewBuilder { get; set; }
        [Inject]
        public ITrackingService TrackingService { get; set; }
        [Inject]
        public IAssetNameHelper AssetNameHelper { get; set; }

        /// <summary>
        /// Pending choice shown in the popup. It differs from TacticsModel.SelectedTactic only
        /// until OK saves it, and HasChangedTactic compares the two.
        /// </summary>
        private TacticsType _currentlySelectedTactic;

        public override MediatorType MediatorType
        {
            get
            {
                return MediatorType.Popup;
            }
        }

        /// <summary>
        /// Player views keyed by formation cell as "x,y" text; a player at (3,2) is stored under
        /// "3,2". GlowPlayers looks them up with the same format.
        /// </summary>
        private Dictionary<string, ICompactPlayerView> compactPlayerViews;

        public override void UpdateLocalization()
        {
            this.view.OKButtonLabel.text = this.localization.GetText("button_ok");
            this.view.counterButtonLabel.text = this.localization.GetText("counter_name");
            this.view.pressingButtonLabel.text = this.localization.GetText("highpressing_name");
            this.view.posessionButtonLabel.text = this.localization.GetText("possession_name");
            this.view.wingButtonLabel.text = this.localization.GetText("wing_name");
            this.view.crowdButtonLabel.text = this.localization.GetText("crowd_name");
            this.view.SelectTacticLabel.text = this.localization.GetText("select_tactic");
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            AddListeners();

            // Created here rather than at declaration, so OnViewWillAppear must run before
            // OnViewRendered, whose UpdateFormation and GlowPlayers depend on it.
            compactPlayerViews = new Dictionary<string, ICompactPlayerView>();
        }

        /// <summary>
        /// Order matters. The formation is built before SetSelectedTactic so GlowPlayers can find
        /// player views to dim. Toggles are synced last: a toggle set on can fire onValueChanged,
        /// which re-applies the same tactic, and toggles set off are ignored by OnTacticSelected.
        /// </summary>
        public override void OnViewRendered()
        {
            UpdateFormation();
            SetSelectedTactic(TacticsModel.SelectedTactic.Type);
            UpdateToggles();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();

            RemoveListeners();

            // Clearing the map and releasing the builder's views pairs with UpdateFormation, so a
            // later showing does not start with stale player views.
            compactPlayerViews.Clear();
            FormationPlayerViewBuilder.ReleaseAll();
        }

        #region Private Methods
        private void AddListeners()
        {
            this.view.OkButton.onClick.AddListener(OnOk);
            this.view.CancelButton.onClick.AddListener(OnCancel);
            // Each lambda captures its own tactic type, so one handler method serves all five
            // toggles.
            this.view.CounterAttackButton.onValueChanged.AddListener(x => OnTacticSelected(x, TacticsType.counter));
            this.view.PressingButton.onValueChanged.AddListener(x => OnTacticSelected(x, TacticsType.highpressing));
            this.view.PosessionButton.onValueChanged.AddListener(x => OnTacticSelected(x, TacticsType.possession));
            this.view.WingPlayButton.onValueChanged.AddListener(x => OnTacticSelected(x, TacticsType.wing));
            this.view.CrowdBoxButton.onValueChanged.AddListener(x => OnTacticSelected(x, TacticsType.crowd));
        }

        private void RemoveListeners()
        {
            this.view.OkButton.onClick.RemoveListener(OnOk);
            this.view.CancelButton.onClick.RemoveListener(OnCancel);
            // Toggles drop all listeners because the lambdas added in AddListeners are separate
            // delegate instances that RemoveListener could not match. The OK and Cancel method
            // groups compare equal, so they can be removed one by one.
            this.view.CounterAttackButton.onValueChanged.RemoveAllListeners();
            this.view.PressingButton.onValueChanged.RemoveAllListeners();
            this.view.PosessionButton.onValueChanged.RemoveAllListeners();
            this.view.WingPlayButton.onValueChanged.RemoveAllListeners();
            this.view.CrowdBoxButton.onValueChanged.RemoveAllListeners();
        }

        /// <summary>
        /// One toggle ends on when the choice is one of the five types. For TacticsType.none all
        /// five are set off, which the group permits because HideElementsIfNoTacticIsSelected has
        /// already enabled allowSwitchOff.
        /// </summary>
        private void UpdateToggles()
        {
            this.view.CounterAttackButton.isOn = _currentlySelectedTactic == TacticsType.counter;
            this.view.CrowdBoxButton.isOn = _currentlySelectedTactic == TacticsType.crowd;
            this.view.PressingButton.isOn = _currentlySelectedTactic == TacticsType.highpressing;
            this.view.PosessionButton.isOn = _currentlySelectedTactic == TacticsType.possession;
            this.view.WingPlayButton.isOn = _currentlySelectedTactic == TacticsType.wing;
        }

        private void UpdateFormation()
        {
            RectTransform formationContainer = view.formationRoot;

            // Releases any earlier build and detaches existing children before rebuilding, so
            // repeated renders do not stack player views in the container.
            FormationPlayerViewBuilder.ReleaseAll();
            formationContainer.transform.DetachChildren();

            compactPlayerViews.Clear();

            foreach(var entry in UserTeam.Formation)
            {
                var player = UserTeam.PlayerByID(entry.Key);
                var pos = entry.Value;
                ICompactPlayerView fieldPlayerView;
               // Builds a compact view for the player, gets the field position of its formation
               // slot inside the container, then sizes the view and attaches it at that position.
               FormationPlayerViewBuilder.BuildForTacticsSelect(player, out fieldPlayerView)
                    .GetPlayerFieldPosition(pos, true, formationContainer, out Vector3 targetPosition)
                    .ResizeAndAttachPlayerToField(fieldPlayerView, formationContainer, targetPosition);

                // Add throws if two formation entries share a position, because the key would
                // repeat.
                compactPlayerViews.Add(pos.x + "," + pos.y, fieldPlayerView);
            }
        }

        private bool HasChangedTactic()
        {
            return _currentlySelectedTactic != TacticsModel.SelectedTactic.Type;
        }

        /// <summary>
        /// Toggle changes send false for the toggle switched off and true for the one switched on.
        /// Only the true call changes the selection.
        /// </summary>
        private void OnTacticSelected(bool isSelected, TacticsType type)
        {
            if (isSelected)
            {
                SetSelectedTactic(type);
            }
        }

        /// <summary>
        /// _currentlySelectedTactic is set first because UpdateButtons and
        /// HideElementsIfNoTacticIsSelected read it.
        /// </summary>
        private void SetSelectedTactic(TacticsType type)
        {
            _currentlySelectedTactic = type;

            Tactic tacticConfig = TacticsModel.GetTacticByType(type);

            SetSpriteToImage(view.headerTacticIcon, AssetNameHelper.GetTacticIconName(type));
            GlowPlayers(tacticConfig);
            SetSelectedTacticActive(type);
            UpdateTacticInfo(tacticConfig);
            UpdateButtons();

            HideElementsIfNoTacticIsSelected();
        }

        private void SetSelectedTacticActive(TacticsType type)
        {
            view.tacticArrowCounterAttack.gameObject.SetActive(type == TacticsType.counter);
            view.tacticArrowWing.gameObject.SetActive(type == TacticsType.wing);
            view.tacticArrowPossession.gameObject.SetActive(type == TacticsType.possession);
            view.tacticArrowCrowd.gameObject.SetActive(type == TacticsType.crowd);
            view.tacticArrowPressing.gameObject.SetActive(type == TacticsType.highpressing);
        }

        /// <summary>
        /// Walks a 5-by-6 grid of 1-based cells keyed "i,j", with i as x and j as y, and addresses
        /// the glow grid as row j, column i. Example: if KeyPlayerLocations contains "3,2", glow
        /// cell row 2, column 3 fades in and a player at x=3, y=2 gets full alpha. Every other cell
        /// fades out and its player drops to 0.3 alpha. A null KeyPlayerLocations dims everything.
        /// Cells with no player only change their glow.
        /// </summary>
        private void GlowPlayers(Tactic config)
        {
            for (int i = 1; i <= 5; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    ICompactPlayerView childView;
                    bool _found = compactPlayerViews.TryGetValue(i + "," + j, out childView);
                    if (config.KeyPlayerLocations != null && config.KeyPlayerLocations.Contains(i + "," + j))
                    {
                        view.tacticGlow.MakeGlow(j, i);
                        if (_found)
                            childView.SetAlpha(1, true);
                    }
                    else
                    {
                        view.tacticGlow.RemoveGlow(j, i);
                        if (_found)
                            childView.SetAlpha(.3f, true);
                    }
                }
            }
        }

        private void UpdateTacticInfo(Tactic tacticConfig)
        {
            var tacticName = this.localization.GetText(tacticConfig.LongNameKey);
            view.headerTacticName.text = tacticName;
            // An empty or null description key gives an empty description instead of a
            // localization lookup.
            view.tacticDescription.text = string.IsNullOrEmpty(tacticConfig.DescriptionKey) ? string.Empty : this.localization.GetText(tacticConfig.DescriptionKey);
        }

        /// <summary>
        /// When the choice matches the saved tactic, OK is disabled and Cancel reads as Close,
        /// since there is nothing to discard.
        /// </summary>
        private void UpdateButtons()
        {
            if (HasChangedTactic())
            {
                view.cancelButtonLabel.text = this.localization.GetText("button_cancel");
                view.OkButton.interactable = true;
            }
            else
            {
                view.cancelButtonLabel.text = this.localization.GetText("button_close");
                view.OkButton.interactable = false;
            }
        }

        /// <summary>
        /// For TacticsType.none the tactic content is swapped for the no-tactic content, and the
        /// counter-attack toggle's group allows all toggles off. Once a tactic is chosen,
        /// switch-off is disabled so one toggle stays on.
        /// </summary>
        private void HideElementsIfNoTacticIsSelected()
        {
            bool hasTacticSelected = _currentlySelectedTactic != TacticsType.none;

            view.ActiveTacticContentRoot.SetActive(hasTacticSelected);
            view.NoTacticContentRoot.SetActive(!hasTacticSelected);

            this.view.CounterAttackButton.group.allowSwitchOff = !hasTacticSelected;
        }

        private void SetSpriteToImage(Image target, string name)
        {
            var sprite = AssetCache.GetSpriteByName(name);
            // Falls back to the sprite named "notfound" when the cache has no sprite for the icon
            // name.
            target.sprite = sprite ?? AssetCache.GetSpriteByName("notfound");
        }

        private void OnCancel()
        {
            // Closes with the pending choice as the result but with the cancel type, and
            // dispatches no save.
            ViewManager.CloseView(this, _currentlySelectedTactic, CloseType.Cancel);
            TrackingService.TrackEvent("tactics_cancel", TacticsModel.SelectedTactic.ToString(), _currentlySelectedTactic.ToString());
        }

        private void OnOk()
        {
            // Only a changed choice is tracked and saved. An unchanged one closes with a null
            // result.
            if (HasChangedTactic())
            {
                ViewManager.CloseView(this, _currentlySelectedTactic, CloseType.Ok);
                TrackingService.TrackEvent("tactics_save", TacticsModel.SelectedTactic.Type.ToString(), _currentlySelectedTactic.ToString());
                SaveTactics.Dispatch(_currentlySelectedTactic);
            }
            else
            {
                ViewManager.CloseView(this, null, CloseType.Ok);
            }
        }
        #endregion Private Methods
    }
}
