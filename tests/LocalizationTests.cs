using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Alsanor.RoadToGlory.Localization;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class LocalizationTests
    {
        private static readonly Dictionary<string, string> English = JsonConvert.DeserializeObject<Dictionary<string, string>>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", "en.json")));

        [Fact]
        public void DashboardNavigationAndHeaderShowTheEnglishTextsOnADeviceInALanguageWithoutTexts()
        {
            var language = Application.systemLanguage;
            Application.systemLanguage = SystemLanguage.German;
            try
            {
                using (var session = new GameSession())
                {
                    session.StartJoined();
                    var screen = session.WaitFor("Dashboard(Clone)/leagueLabel");

                    var nav = "Canvas/Navigation/Navigation(Clone)/";
                    Assert.Contains(nav + "CompetitionsButton/buttonLabel: \"" + English["nav_competitions"] + "\"", screen);
                    Assert.Contains(nav + "MatchlistButton/buttonLabel: \"" + English["nav_matches"] + "\"", screen);
                    Assert.Contains(nav + "DashboardButton/buttonLabel: \"" + English["nav_dashboard"] + "\"", screen);
                    Assert.Contains(nav + "ManagementButton/dotMessage: \"" + English["nav_notification_club_sponsor"] + "\"", screen);
                    Assert.Contains("Dashboard(Clone)/merchandiseHeader: \"" + English["dashboard_merchandise_header"] + "\"", screen);
                    Assert.Contains("Dashboard(Clone)/newMessages: \"" + English["dashboard_inbox_nonewmessages"] + "\"", screen);
                    Assert.Contains("Dashboard(Clone)/leagueLabel: \"" + string.Format(English["dashboard_competitionbar_leagueposition_nd"], 2) + "\"", screen);
                    Assert.Contains("Header(Clone)/CurrentViewHeaderLabel: \"" + English["dashboard_header"] + "\"", screen);
                    var texts = Regex.Matches(screen, ": \"(.*)\"").Select(m => m.Groups[1].Value).ToList();
                    Assert.DoesNotContain(texts, text => English.ContainsKey(text) || Regex.IsMatch(text, "^[a-z0-9]+(_[a-z0-9]+)+$"));
                }
            }
            finally
            {
                Application.systemLanguage = language;
            }
        }

        [Fact]
        public void PluralKeysAndMissingKeysGiveWhatTheServiceGives()
        {
            using (var session = new GameSession())
            {
                session.Start(1f);
                var localization = session.Get<ILocalizationService>();
                var matches = new LocalizationSingularPlural("nav_lock_s", "nav_lock_p");

                Assert.Equal("Unlocks after 1 more match", localization.GetText(matches, 1));
                Assert.Equal("Unlocks after 2 more matches", localization.GetText(matches, 2));
                Assert.Equal("Unlocks after 0 more matches", localization.GetText(matches, 0));
                Assert.Equal("Unlocks after 1 more match", localization.GetText(new LocalizationSingularPlural("nav_lock_s"), 1));

                // A key without a text gives the key itself, also through a plural and a random variant; no key gives nothing.
                Assert.Equal("no_such_key", localization.GetText("no_such_key"));
                Assert.Equal("no_such_key_p", localization.GetText(new LocalizationSingularPlural("no_such_key_s", "no_such_key_p"), 3));
                Assert.Equal("no_such_key", localization.GetTextWithRandomIndex("no_such_key"));
                Assert.Equal(string.Empty, localization.GetText((string)null));
            }
        }
    }
}
