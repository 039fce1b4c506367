using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Assets
{
    public class AssetNameHelper : IAssetNameHelper
    {
        public string GetEconomyIconName(EconomyType type)
        {
            return "icon_" + type;
        }

        public string GetEconomyIconLargeName(EconomyType type)
        {
            return GetEconomyIconName(type) + "_large";
        }

        public string GetEconomyIconBySize(EconomyType type, int sizeType)
        {
            return GetEconomyIconName(type) + "_" + sizeType;
        }

        public string GetIconForDrillType(DrillType type)
        {
            return "icon_drill_" + type;
        }

        public string GetIconForViewType(ViewType type)
        {
            return "icon_header_" + type;
        }

        public string GetSponsorIconName(string sponsorType)
        {
            return "icon_sponsor_" + sponsorType;
        }

        public string GetTacticIconName(TacticsType type)
        {
            return "icon_tactic_" + type;
        }
    }
}
