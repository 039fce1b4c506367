using System;
using System.IO;
using System.Linq;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class NotificationTests
    {
        [Fact]
        public void GoingToTheBackgroundSchedulesTheDrillAndLeagueMatchNotificationsAndReturningCancelsThem()
        {
            using (var session = new GameSession())
            {
                // A second-league player whose drill runs 90 more minutes; the served schedule has a league match in an hour.
                var user = Path.Combine(session.ServerData, "user_new.json");
                File.WriteAllText(user, File.ReadAllText(user).Replace("\"league_level\":1", "\"league_level\":2")
                    .Replace("\"drill_timeout\":0", "\"drill_timeout\":\"$now+5400\""));
                session.JoinedPlayer();
                session.Start();
                Assert.Contains("Next match:", session.WaitFor("Next match:"));
                var service = NPBinding.NotificationService;
                service.Scheduled.Clear();
                service.Cancelled.Clear();

                session.Do("pause");

                var scheduled = service.Scheduled.ToList();
                void AssertScheduled(string title, string body, int inSeconds)
                {
                    var notification = scheduled.Single(n => n.AndroidProperties.ContentTitle == title);
                    Assert.Equal(body, notification.AlertBody);
                    Assert.InRange((notification.FireDate - DateTime.Now).TotalSeconds, inSeconds - 30, inSeconds + 5);
                }
                AssertScheduled("Drill ready", "Your team is ready for a new drill.", 5400);
                AssertScheduled("League match", "Prepare your team for the league match.", 1800);
                AssertScheduled("League match starts", "Your league match is starting now!", 3600);
                AssertScheduled("League result", "Your league match is over. See the result!", 3900);

                session.Do("resume");

                Assert.Empty(service.Scheduled);
                Assert.Equal(scheduled, service.Cancelled);
            }
        }
    }
}
