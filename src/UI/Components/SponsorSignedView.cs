/*
 * Popup view that sets its title and hands the body text and rewards to its RewardListView.
 */
using TMPro;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Popup;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.UI {

  public class SponsorSignedView : PopupView {

    public TextMeshProUGUI Title;
    public RewardListView RewardListView;

    public void Setup(string title, string body, RewardsVO rewardsVo)
    {
      Title.text = title;
      RewardListView.ShowRewards(body, rewardsVo);
    }
  }

}
