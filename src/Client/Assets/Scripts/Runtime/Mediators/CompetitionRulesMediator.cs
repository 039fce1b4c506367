using Alsanor.RoadToGlory.Popup;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
    // The league_rules and cup_rules popups: their texts are "<view type>_title" and "<view type>_text".
    public class CompetitionRulesMediator : PopupMediator<CompetitionRulesView>
    {
        public override void UpdateLocalization()
        {
            view.TitleLabel.text = localization.GetText(viewType + "_title");
            view.RulesLabel.text = localization.GetText(viewType + "_text");
        }
    }
}
