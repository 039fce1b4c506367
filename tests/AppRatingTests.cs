using System;
using System.Globalization;
using Alsanor.RoadToGlory.AppRating;
using Alsanor.RoadToGlory.Model;
using Alsanor.RoadToGlory.Models;
using UnityEngine;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class AppRatingTests
    {
        private const string Enjoy = "Canvas/PopUp/AppRatingEnjoy(Clone)/";

        // A joined player who played two sessions a day and drilled his team on each of the two days before today,
        // and drills it again now, past the closing notice, from the drills screen.
        private static GameSession DrillOnThirdDay()
        {
            var session = new GameSession();
            string Day(int ago) => DateTime.Now.AddDays(-ago).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            session.StartJoined(() =>
            {
                PlayerPrefs.SetString("usage_statistics", Day(2) + ":2:1;" + Day(1) + ":2:1;" + Day(0) + ":1:0");
                PlayerPrefs.Save();
            });
            session.WaitFor("Dashboard(Clone)");
            session.Do("click Canvas/Navigation/Navigation(Clone)/NavigationFooter/Button");
            session.WaitFor("DrillButton/button");
            session.Do("click Canvas/Navigation/Navigation(Clone)/DrillButton/button");
            session.WaitFor("DrillOptionButtonCell(Clone)");
            session.Do("click Canvas/Root/TeamDrills(Clone)/DrillOptionButtonsVerticalList/DrillOptionButtonCell(Clone)");
            session.WaitFor("TeamDrillsDetail(Clone)/DrillButton");
            session.Do("click Canvas/PopUp/TeamDrillsDetail(Clone)/DrillButton", "click Canvas/PopUp/TeamDrillsExecution(Clone)/ClickForeground");
            return session;
        }

        [Fact]
        public void EnjoyingPlayerIsSentToTheStoreAndThanked()
        {
            using (var session = DrillOnThirdDay())
            {
                Assert.Contains(Enjoy + "YesButton", session.WaitFor("AppRatingEnjoy(Clone)"));
                session.Do("click " + Enjoy + "YesButton");
                session.WaitFor("AppRatingRateUs(Clone)/YesButton");
                session.Do("click Canvas/PopUp/AppRatingRateUs(Clone)/YesButton");
                Assert.Contains("market://details?id=road.to.glory", Application.OpenedURLs);

                session.Do("pause", "resume");
                Assert.Contains("Thank you!", session.WaitFor("AppRatingThanks(Clone)"));
                Assert.True(session.Get<IAppRatingInfo>().HasAlreadyRatedApp());
            }
        }

        [Fact]
        public void LaterPostponesByTheConfigsDelayAndNoDismissesForGood()
        {
            using (var session = DrillOnThirdDay())
            {
                var binder = session.Host.Init.InjectionBinder;
                // Another drill (its timer aside), until the server has answered and the usage statistics count it.
                void DrillAgain()
                {
                    var usage = PlayerPrefs.GetString("usage_statistics");
                    binder.GetInstance<SendUseDrillSignal>().Dispatch(DrillType.generic, 10);
                    for (int i = 0; i < 100 && PlayerPrefs.GetString("usage_statistics") == usage; i++)
                    {
                        session.Host.Wait(0.2f);
                        System.Threading.Thread.Sleep(20);
                    }
                    session.Host.Wait(0.5f);
                }
                session.WaitFor("AppRatingEnjoy(Clone)");
                session.Do("click " + Enjoy + "LaterButton");
                session.WaitGone("AppRatingEnjoy(Clone)");
                DrillAgain();
                Assert.DoesNotContain("AppRatingEnjoy(Clone)", session.Screen());

                // An hour short of the config's reminder delay since "later" it stays away; once it has passed
                // (by a minute: the game's clock follows the server's seconds) it comes back.
                var days = binder.GetInstance<AppRatingConfig>().NextReminderInDays;
                var postponed = binder.GetInstance<IAppRatingInfo>().PostponedDate;
                void PostponedAgo(TimeSpan ago) => PlayerPrefs.SetString("app_rating_postponed_date", (postponed - ago).Ticks.ToString(CultureInfo.InvariantCulture));
                PostponedAgo(TimeSpan.FromDays(days) - TimeSpan.FromHours(1));
                DrillAgain();
                Assert.DoesNotContain("AppRatingEnjoy(Clone)", session.Screen());
                PostponedAgo(TimeSpan.FromDays(days) + TimeSpan.FromMinutes(1));
                DrillAgain();
                Assert.Contains(Enjoy + "NoButton", session.WaitFor("AppRatingEnjoy(Clone)"));
                session.Do("click " + Enjoy + "NoButton");
                Assert.Contains("AppRatingThanks(Clone)", session.WaitFor("AppRatingThanks(Clone)"));
                session.Do("click Canvas/PopUp/AppRatingThanks(Clone)/YesButton");
                session.WaitGone("AppRatingThanks(Clone)");

                DrillAgain();
                Assert.DoesNotContain("AppRatingEnjoy(Clone)", session.Screen());
                Assert.Empty(Application.OpenedURLs);
            }
        }
    }
}
