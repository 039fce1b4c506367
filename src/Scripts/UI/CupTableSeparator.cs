using TMPro;
using UnityEngine;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.UI
{
    public class CupTableSeparator : MonoBehaviour
    {
        public TextMeshProUGUI TitleLabel;
        public RewardListView RewardListView;

        public void UpdateSeparator(string title, string description, RewardsVO rewards)
        {
            TitleLabel.text = title;
            RewardListView.ShowRewards(description, rewards);
        }
    }
}
