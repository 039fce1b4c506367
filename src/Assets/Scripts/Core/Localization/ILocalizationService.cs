namespace Alsanor.RoadToGlory.Localization
{
    public interface ILocalizationService
    {
        string GetText(string key, params object[] values);

        string GetText(LocalizationSingularPlural key, int amount, params object[] values);

        string GetTextWithRandomIndex(string key, params object[] values);
    }
}
