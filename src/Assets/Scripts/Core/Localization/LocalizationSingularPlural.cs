/*
 * Chooses a localization key by count: the plural key only when the count is not 1 and one was
 * given.
 */
namespace Alsanor.RoadToGlory.Localization
{
	public class LocalizationSingularPlural
	{
		private readonly string _singular;
		private readonly string _plural;

		public LocalizationSingularPlural(string key)
		{
			_singular = key;
		}

		public LocalizationSingularPlural(string singular, string plural)
		{
			_singular = singular;
			_plural = plural;
		}

		public string GetKey(int num)
		{
			var hasPlural = num != 1 && _plural != null;
			return hasPlural ? _plural : _singular;
		}
	}
}
