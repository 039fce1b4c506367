using TMPro;
using UnityEngine;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI.Util;

namespace Alsanor.RoadToGlory.UI
{
    public class RewardListView : MonoBehaviour
    {
        public TextMeshProUGUI HeaderLabel;
        public TextMeshProUGUI CoinsLabel;
        public TextMeshProUGUI TokensLabel;
        public TextMeshProUGUI RestingTokensLabel;
        public TextMeshProUGUI HealingTokensLabel;
        public TextMeshProUGUI CardsLabel;

        public void ShowRewards(string header, RewardsVO rewards, IBigNumbersUtil bigNumbersUtil = null)
        {
            HeaderLabel.text = header;
            ShowAmount(CoinsLabel, rewards == null ? 0 : rewards.Coins, bigNumbersUtil);
            ShowAmount(TokensLabel, rewards == null ? 0 : rewards.Tokens, null);
            ShowAmount(RestingTokensLabel, rewards == null ? 0 : rewards.RestingTokens, null);
            ShowAmount(HealingTokensLabel, rewards == null ? 0 : rewards.HealingTokens, null);
            ShowAmount(CardsLabel, rewards == null || rewards.Cards == null ? 0 : rewards.Cards.Count, null);
        }

        private static void ShowAmount(TextMeshProUGUI label, int amount, IBigNumbersUtil bigNumbersUtil)
        {
            label.gameObject.SetActive(amount > 0);
            label.text = bigNumbersUtil != null ? bigNumbersUtil.Humanize(amount) : amount.ToString("N0");
        }
    }
}
