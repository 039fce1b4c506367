/*
 * Popup for a finished task. It reads the active task from TaskManager and shows its outro text,
 * plus the reward amount and economy icon when the task has a reward. The same check switches the
 * button label between a claim text and an OK text. Pressing the button only closes the view. The
 * button listener is added on appear and removed on disappear as a matching pair.
 */
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Util;
using Alsanor.Strange.Mediators;
using UnityEngine;
using Alsanor.RoadToGlory.Economy;

namespace Alsanor.RoadToGlory.Mediators
{
    public class ModalFtueTaskCollectMediator : Mediator<ModalFtueTaskCollect>
    {
        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public IAssetsCache AssetCache { get; set; }

        [Inject]
        public ILocalizationHelper LocalizationHelper { get; set; }

        [Inject]
        public IAssetNameHelper AssetNameHelper { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnBackButtonClicked() { }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            AddListener();
            UpdateViewElements();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();

            RemoveListener();
        }

        private void AddListener()
        {
            view.CollectButton.onClick.AddListener(CollectRewards);
        }

        private void RemoveListener()
        {
            view.CollectButton.onClick.RemoveListener(CollectRewards);
        }

        private void UpdateViewElements()
        {
            Task task = TaskManager.GetActiveTask();
            view.DescriptionLabel.text = localization.GetText(task.OutroDescriptionKey);

            // A task counts as rewarded whenever its RewardType is anything other than
            // EconomyType.none; amount and icon are hidden otherwise.
            bool hasReward = !task.RewardType.Equals(EconomyType.none);

            view.RewardAmountLabel.gameObject.SetActive(hasReward);
            view.RewardImage.gameObject.SetActive(hasReward);

            if (hasReward)
            {
                view.CollectButtonLabel.text = localization.GetText("task_claim_reward_button");
                view.RewardAmountLabel.text = task.RewardAmount.ToString();

                // The icon is found by name: AssetNameHelper maps the reward type to a sprite name
                // and AssetCache resolves it.
                string spriteName = AssetNameHelper.GetEconomyIconName(task.RewardType);
                view.RewardImage.sprite = AssetCache.GetSpriteByName(spriteName);
            }
            else
            {
                view.CollectButtonLabel.text = localization.GetText("button_ok");
            }
        }

        /// <summary>
        /// No reward handling takes place here; the click just closes the popup.
        /// </summary>
        private void CollectRewards()
        {
            ViewManager.CloseView(this);
        }
    }
}
