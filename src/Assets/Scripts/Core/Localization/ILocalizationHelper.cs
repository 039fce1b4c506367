using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Localization
{
    public interface ILocalizationHelper
    {
        string StatLocalizationKey(StatsType statType);

        string GetPlayerTypeName(PlayerTypes playerType, bool shortened = true);

        string SponsorTitleForCategory(string category);

        string SponsorDescriptionForCategory(string category);

        string SponsorName(string sponsor);

        string SponsorExtra(string sponsor);

        string SponsorDescription(string sponsor);

        string GetShopHeaderKey(EconomyType type);

        string GetPurchaseMessageKey(EconomyType type);

        string GetEconomyNameKey(EconomyType type);

        string GetHeaderKeyForViewType(ViewType type);

        string GetTextForDrillType(DrillType type, bool shortened = false);

        string GetTextForLeagueTier(int leagueTier);
    }
}
