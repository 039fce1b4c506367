/*
 * Fills the sponsor-signed popup as it appears, passing two localized strings and the payload,
 * cast to RewardsVO, to the view.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Popup;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Localization;

namespace Alsanor.RoadToGlory.Mediators
{
  public class SponsorSignedMediator : PopupMediator<SponsorSignedView>
  {
    [Inject]
    public ILocalizationService LocalizationService { get; set; }

    public override void OnViewWillAppear()
    {
      base.OnViewWillAppear();

      string title = LocalizationService.GetText("sponsor_message_sign");
      string subTitle = LocalizationService.GetText("cup_separator_rewards");

      // The "as" cast gives null rather than throwing when the payload is not a RewardsVO.
      view.Setup(title, subTitle, payload as RewardsVO);
    }
  }

}
