/*
 * Formats integers as short localized strings: Round snaps a value to a step that grows with its
 * size, and Humanize divides the result by its largest power of 1000 and appends a localized
 * suffix. Initialize must run before Humanize, since it fills the suffix table that Humanize
 * indexes.
 */
using System;
using UnityEngine;
using Alsanor.RoadToGlory.Localization;

namespace Alsanor.RoadToGlory.UI.Util
{
    public class BigNumbersUtil : IBigNumbersUtil
    {
        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        private string[] _suffix;

        [PostConstruct]
        public void Initialize()
        {
            // The index is the power of 1000, so slot 0 carries no suffix; four entries cover
            // every int, since int.MaxValue is below 10^10.
            _suffix = new[]
            {
                string.Empty,
                LocalizationService.GetText("number_rounding_thousand"),
                LocalizationService.GetText("number_rounding_million"),
                LocalizationService.GetText("number_rounding_billion")
            };
        }

        public string Humanize(int value)
        {
            int roundedValue = Round(value);

            if (roundedValue <= 0)
            {
                return "0";
            }

            int magnitude = (int) (Math.Floor(Math.Log10(roundedValue) / 3));
            double adjustedValue = roundedValue / Math.Pow(10, magnitude * 3);

            return adjustedValue.ToString("0.###") + _suffix[magnitude];
        }

        public int Round(int value)
        {
            if (value >= 1000000000)
            {
                return RoundBy(value, 10000000);
            }
            if (value >= 100000000)
            {
                return RoundBy(value, 1000000);
            }
            if (value >= 1000000)
            {
                return RoundBy(value, 100000);
            }
            return RoundBy(value, 1000);
        }

        private static int RoundBy(int value, int treshold)
        {
            // Rounds to the nearest half step: 1,234,567 with step 100000 is 1,234,567/50000 ≈
            // 24.7, rounded to 25, halved to 12.5 and scaled to 1,250,000, which Humanize shows as
            // 1.25 with the million suffix.
            return (int) Math.Round(
                              Math.Round(value / (treshold / 2f), MidpointRounding.AwayFromZero) / 2 * treshold,
                              MidpointRounding.AwayFromZero);
        }
    }
}
