namespace Alsanor.RoadToGlory.Localization
{
    public interface ICupLocalizationHelper
    {
        string GetLocalizedCupState();

        string GetKeyForCupRound(int round);
    }
}
