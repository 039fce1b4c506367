using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Assets
{
    public interface IAssetNameHelper
    {
        string GetEconomyIconName(EconomyType type);

        string GetEconomyIconLargeName(EconomyType type);

        string GetEconomyIconBySize(EconomyType type, int sizeType);

        string GetIconForDrillType(DrillType type);

        string GetIconForViewType(ViewType type);

        string GetSponsorIconName(string sponsorType);

        string GetTacticIconName(TacticsType type);
    }
}
