using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class FtuePromotionContractMediator : Mediator<FtuePromotionContractView>
    {
        [Inject]
        public IFtuePromotionRewardTracker FtuePromotionRewardTracker { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.SignButton.onClick.AddListener(OnSignClicked);
            var reward = FtuePromotionRewardTracker.Reward;
            view.RewardListView.ShowRewards(localization.GetText("ftue_promotion_contract_reward"), new RewardsVO
            {
                Coins = reward.Coins,
                Tokens = reward.Tokens,
                RestingTokens = reward.RestingTokens,
                HealingTokens = reward.HealingTokens
            });
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            view.SignButton.onClick.RemoveListener(OnSignClicked);
        }

        public override void UpdateLocalization()
        {
            view.TitleLabel.text = localization.GetText("ftue_promotion_contract_title");
            view.BodyLabel.text = localization.GetText("ftue_promotion_contract_body");
            view.SignButton.GetLabel().text = localization.GetText("ftue_promotion_contract_sign");
        }

        private void OnSignClicked()
        {
            ViewManager.CloseView(this);
        }
    }
}
