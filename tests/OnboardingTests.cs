using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Models;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class OnboardingTests
    {
        private const string Popup = "Canvas/PopUp/ModalSubmitTeamName(Clone)/";
        private const string Collect = "Canvas/PopUp/ModalFtueCollect(Clone)/CollectButton";

        [Fact]
        public void NewPlayerNamesHisTeamAndPlaysTheOnboardingTasksInOrder()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.WaitFor("ModalSubmitTeamName(Clone)");
                session.Do("click " + Popup + "ContinueButton", "click " + Popup + "ContinueButton", "click " + Popup + "SubmitButton");
                Assert.Contains("ValidationWarningLabel: \"The name is too short.\"", session.Screen());
                Assert.Contains("\"The name is too long.\"", session.Do("type " + Popup + "TeamNameInputField Glory Town United FC", "screen"));
                Assert.Contains("\"Use only one space between words.\"", session.Do("type " + Popup + "TeamNameInputField Glory  Town", "screen"));
                Assert.Contains("\"Use letters and numbers only.\"", session.Do("type " + Popup + "TeamNameInputField Glory#Town", "screen"));
                Assert.DoesNotContain("ValidationWarningLabel", session.Do("type " + Popup + "TeamNameInputField O'Neil-Town", "screen"));

                session.Do("type " + Popup + "TeamNameInputField Glory Town", "click " + Popup + "SubmitButton");
                Assert.Contains("ModalSavedTeamName(Clone)/TeamNameLabel: \"Glory Town\"", session.Screen());
                Assert.Contains("RewardAmountLabel: \"1000\"", session.WaitFor("ModalFtueCollect(Clone)"));

                session.Do("click " + Collect);
                Assert.Contains("Time for your first match", session.WaitFor("ModalFtuePreview(Clone)"));
                Assert.Equal(21000, Get<IEconomyModel>(session).coins);

                session.Do("click Canvas/PopUp/ModalFtuePreview(Clone)/closeButton", "click Canvas/Navigation/Navigation(Clone)/MatchlistButton/button",
                    "click Canvas/Root/MatchList(Clone)/matchList/content/MatchListCell(Clone)/middleButton");
                session.WaitFor("LiveMatch(Clone)");
                session.Do("click Canvas/PopUp/LiveMatch(Clone)/closeButton");
                Assert.Contains("You won!", session.WaitFor("MatchResultView(Clone)"));
                session.WaitFor("PostMatch(Clone)/closeButton");
                session.Do("click Canvas/PopUp/PostMatch(Clone)/closeButton");
                Assert.Contains("First win! Well done.", session.WaitFor("ModalFtueCollect(Clone)"));

                session.Do("click " + Collect);
                Assert.Contains("Choose a tactic", session.WaitFor("ModalFtuePreview(Clone)"));
                Assert.Equal(TaskType.task_select_tactic, Get<ITaskManager>(session).GetActiveTaskType());
                Assert.Equal(22500, Get<IEconomyModel>(session).coins);
            }
        }

        private static T Get<T>(GameSession session)
        {
            return session.Host.Init.InjectionBinder.GetInstance<T>();
        }
    }
}
