/*
 * Drives a popup that edits the shared transfer-market filter in place. Ten position toggles and a
 * two-handle age slider write straight into TransferMarketFilter, and every change recounts the
 * bidding-market players that pass it. When the view appears, the controls are set from the
 * filter, and then clones of the age and position filters are kept. Cancel writes those clones
 * back, while Confirm only closes, so the live edits stay. Listeners are attached on appear and
 * detached on disappear, and toggle listeners are also detached while toggles are set from code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Model;
using Alsanor.RoadToGlory.Popup;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class TransferFilterMediator : Mediator<TransferFilterView>
    {
        /// <summary>
        /// Snapshot of the filter as it stood when the view appeared. OnCancelClick restores fresh
        /// clones of it, so later edits to the live filter never reach this copy.
        /// </summary>
        private BiddingPositionFilter _startingPositionFilter;
        private BiddingAgeFilter _startingAgeFilter;
        /// <summary>
        /// Mirror maps built in CreateTogglePlayerTypeMap: toggle to position for the change
        /// handler, and position to toggle for setting toggles from the filter. A new position
        /// needs an entry in both maps. Dictionary.Add throws on a duplicate key, so each toggle
        /// and each position may appear only once.
        /// </summary>
        private readonly Dictionary<Toggle, PlayerTypes> _togglePlayerTypeMap = new Dictionary<Toggle, PlayerTypes>();
        private readonly Dictionary<PlayerTypes, Toggle> _playerTypeToggleMap = new Dictionary<PlayerTypes, Toggle>();

        [Inject]
        public IBiddingTransferMarket BiddingTransferMarket { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject] 
        public TransferMarketFilter TransferMarketFilter { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        /// <summary>
        /// The slider range and the maps are built here rather than on appear. A second call to
        /// CreateTogglePlayerTypeMap on the same instance would throw on the duplicate keys.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            SetAgeMinMaxValues();
            CreateTogglePlayerTypeMap();
        }

        private void SetAgeMinMaxValues()
        {
            // The slider bounds come from the static AgeSpan, with x as the lowest age and y as
            // the highest.
            view.ageSlider.minValue = BiddingAgeFilter.AgeSpan.x;
            view.ageSlider.maxValue = BiddingAgeFilter.AgeSpan.y;
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            // Listeners are attached before the controls are synced. If the slider raises its
            // event while UpdateAgeFilter sets it, the handler only writes the same ages back and
            // recounts. The snapshot is taken last, so it matches the filter the user starts from.
            AddListeners();
            UpdateFilters();
            SetStartingFilter();
        }

        private void SetStartingFilter()
        {
            _startingAgeFilter = TransferMarketFilter.AgeFilter.Clone();
            _startingPositionFilter = TransferMarketFilter.PositionFilter.Clone();
        }
        
        private void AddListeners()
        {
            view.cancelButton.onClick.AddListener(OnCancelClick);
            view.confirmButton.onClick.AddListener(OnConfirmClick);
            view.ageSlider.onValueChanged.AddListener(OnSliderValueChanged);
            view.resetFilterButton.onClick.AddListener(OnResetFilter);

            AddToggleListeners();
        }

        private void AddToggleListeners()
        {
            foreach (var kvp in _togglePlayerTypeMap)
            {
                var toggle = kvp.Key;
                // The lambda ignores the bool argument and reads toggle.isOn in the handler.
                // Because it is a lambda, there is no reference to pass to RemoveListener later.
                kvp.Key.onValueChanged.AddListener(action => OnToggleChanged(toggle));
            }
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            RemoveListeners();
        }

        private void RemoveListeners()
        {
            view.cancelButton.onClick.RemoveListener(OnCancelClick);
            view.confirmButton.onClick.RemoveListener(OnConfirmClick);
            view.ageSlider.onValueChanged.RemoveListener(OnSliderValueChanged);
            view.resetFilterButton.onClick.RemoveListener(OnResetFilter);

            RemoveToggleListeners();
        }

        private void RemoveToggleListeners()
        {
            // RemoveAllListeners is needed because the toggle lambdas cannot be removed one by
            // one. It also drops any other listener that code added to these toggles.
            foreach (var kvp in _togglePlayerTypeMap)
                kvp.Key.onValueChanged.RemoveAllListeners();
        }

        public override void UpdateLocalization()
        {
            view.cancelLabel.text = localization.GetText("button_cancel");
            view.confirmationLabel.text = localization.GetText("button_confirm");
            view.resetFilterLabel.text = localization.GetText("transfer_market_reset_label");
            view.positionLabel.text = localization.GetText("transfer_market_filter_position");
            view.ageLabel.text = localization.GetText("transfer_market_filter_age");
        }

        /// <summary>
        /// Positions and ages are synced first, so the count reflects the whole filter.
        /// </summary>
        private void UpdateFilters()
        {
            UpdatePositionFilter();
            UpdateAgeFilter();
            UpdateSelectedPlayerAmount();
        }

        private void CreateTogglePlayerTypeMap()
        {
            _togglePlayerTypeMap.Add(view.STR_Toggle, PlayerTypes.STR);
            _togglePlayerTypeMap.Add(view.AMC_Toggle, PlayerTypes.AMC);
            _togglePlayerTypeMap.Add(view.MC_Toggle, PlayerTypes.MC);
            _togglePlayerTypeMap.Add(view.LW_Toggle, PlayerTypes.LW);
            _togglePlayerTypeMap.Add(view.RW_Toggle, PlayerTypes.RW);
            _togglePlayerTypeMap.Add(view.GK_Toggle, PlayerTypes.GK);
            _togglePlayerTypeMap.Add(view.RB_Toggle, PlayerTypes.RB);
            _togglePlayerTypeMap.Add(view.LB_Toggle, PlayerTypes.LB);
            _togglePlayerTypeMap.Add(view.CB_Toggle, PlayerTypes.CB);
            _togglePlayerTypeMap.Add(view.DMC_Toggle, PlayerTypes.DMC);

            _playerTypeToggleMap.Add(PlayerTypes.STR, view.STR_Toggle);
            _playerTypeToggleMap.Add(PlayerTypes.AMC, view.AMC_Toggle);
            _playerTypeToggleMap.Add(PlayerTypes.MC, view.MC_Toggle);
            _playerTypeToggleMap.Add(PlayerTypes.LW, view.LW_Toggle);
            _playerTypeToggleMap.Add(PlayerTypes.RW, view.RW_Toggle);
            _playerTypeToggleMap.Add(PlayerTypes.GK, view.GK_Toggle);
            _playerTypeToggleMap.Add(PlayerTypes.RB, view.RB_Toggle);
            _playerTypeToggleMap.Add(PlayerTypes.LB, view.LB_Toggle);
            _playerTypeToggleMap.Add(PlayerTypes.CB, view.CB_Toggle);
            _playerTypeToggleMap.Add(PlayerTypes.DMC, view.DMC_Toggle);
        }

        /// <summary>
        /// The toggle listeners are still attached here. Each toggle that switches off therefore
        /// runs OnToggleChanged, which calls Remove for a position the filter has just cleared and
        /// recounts once per toggle.
        /// </summary>
        private void ClearPositionFilter()
        {
            TransferMarketFilter.PositionFilter.Clear();
            ClearPositionToggles();
        }

        private void ClearPositionToggles()
        {
            foreach (var kvp in _togglePlayerTypeMap)
                kvp.Key.isOn = false;
        }

        private void UpdatePositionFilter()
        {
            // Detaching first is required. Suppose the filter holds GK and CB. With listeners
            // attached, ClearPositionToggles would switch both toggles off, the handler would
            // remove both positions, and the loop below would then find none to turn back on.
            RemoveToggleListeners();

            ClearPositionToggles();

            // A null Positions list leaves every toggle off.
            if (TransferMarketFilter.PositionFilter.Positions != null)
            {
                // The indexer throws KeyNotFoundException for a position that has no toggle in
                // _playerTypeToggleMap.
                foreach (PlayerTypes positionFilter in TransferMarketFilter.PositionFilter.Positions)
                    _playerTypeToggleMap[positionFilter].isOn = true;
            }

            AddToggleListeners();
        }

        private void UpdateAgeFilter()
        {
            view.ageSlider.leftValue = TransferMarketFilter.AgeFilter.MinAge;
            view.ageSlider.rightValue = TransferMarketFilter.AgeFilter.MaxAge;
        }

        private void UpdateSelectedPlayerAmount()
        {
            // The count is taken over all of BiddingTransferMarket.Players on every slider move
            // and every toggle change.
            int numberOfPlayersAfterFiltering =
                TransferMarketFilter.NumberOfPlayersAfterFiltering(BiddingTransferMarket.Players);

            view.amountPlayers.text = numberOfPlayersAfterFiltering + " Players";
        }

        private void OnSliderValueChanged(float lowerValue, float upperValue)
        {
            // The casts truncate, so handles at 23.7 and 30.2 store ages 23 and 30.
            TransferMarketFilter.AgeFilter.MinAge = (int)lowerValue;
            TransferMarketFilter.AgeFilter.MaxAge = (int)upperValue;

            UpdateSelectedPlayerAmount();
        }

        private void OnToggleChanged(Toggle toggle)
        {
            // The toggle always comes from _togglePlayerTypeMap through AddToggleListeners, so the
            // key exists.
            var positionFilter = _togglePlayerTypeMap[toggle];

            if (toggle.isOn)
                TransferMarketFilter.PositionFilter.Add(positionFilter);
            else
                TransferMarketFilter.PositionFilter.Remove(positionFilter);

            UpdateSelectedPlayerAmount();
        }

        private void OnCancelClick()
        {
            // Tracking runs before the restore, so the event reports the count for the edits being
            // discarded.
            Track("transfer_market_filter_close");
            
            // The snapshot is cloned again rather than assigned, which keeps the snapshot fields
            // separate from the filter the user can still edit.
            TransferMarketFilter.AgeFilter = _startingAgeFilter.Clone();
            TransferMarketFilter.PositionFilter = _startingPositionFilter.Clone();
            
            ViewManager.CloseView(this, null, CloseType.Cancel);
        }

        private void Track(string callerId)
        {
            // The event payload is a single-element array that holds the current filtered player
            // count.
            TrackingService.TrackEvent(callerId, new object[]
            {
                TransferMarketFilter.NumberOfPlayersAfterFiltering(BiddingTransferMarket.Players)
            });
        }

        private void OnConfirmClick()
        {
            Track("transfer_market_filter_confirm");
            
            ViewManager.CloseView(this, null, CloseType.Ok);
        }

        private void OnResetFilter()
        {
            // The slider UI and the age model are reset separately, and the positions are cleared
            // from both the model and the toggles. The snapshot is untouched, so Cancel afterwards
            // still restores the starting filter.
            view.ageSlider.ResetSlider();
            TransferMarketFilter.AgeFilter.Reset();
            ClearPositionFilter();
            UpdateSelectedPlayerAmount();
        }
    }
}
