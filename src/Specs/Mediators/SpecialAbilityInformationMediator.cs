using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Popup;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.Mediators
{
    public class SpecialAbilityInformationMediator : PopupMediator<SpecialAbilityInformationView>
    {
        [Inject]
        public ISpecialAbilitiesModel SpecialAbilitiesModel { get; set; }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            var ability = payload as SpecialPlayerAbility;
            var abilityInfo = ability == null ? null : SpecialAbilitiesModel.GetDtoForSpecialType(ability.type);
            view.NameLabel.text = abilityInfo == null ? string.Empty : localization.GetText(abilityInfo.nameLocaKey);
            view.DescriptionLabel.text = abilityInfo == null ? string.Empty : localization.GetText(abilityInfo.description);
        }

        public override void UpdateLocalization()
        {
            view.CloseButton.GetLabel().text = localization.GetText("button_close");
        }
    }
}
