using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Commands.Config;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.User;
using strange.extensions.command.api;
using strange.extensions.signal.impl;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class SavedStateTests
    {
        private const string Popup = "Canvas/PopUp/ModalSubmitTeamName(Clone)/";
        private const string Squad = "Canvas/Root/SquadTactics(Clone)/";

        public class ResumeSignal : Signal
        {
        }

        // The second start of a data folder shows the game-shutdown view (the date check stays in force) and stops
        // before the onboarding goes on: the restore is run as the start and ContinueFtue run it, below that check.
        [Fact]
        public void OnboardingLeftHalfWayIsReadBackFromTheDataFolder()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.WaitFor(Popup + "ContinueButton");
                session.Do("click " + Popup + "ContinueButton", "click " + Popup + "ContinueButton",
                    "type " + Popup + "TeamNameInputField Glory Town", "click " + Popup + "SubmitButton");
                OnboardingTests.Collect(session, "Great name!");
                OnboardingTests.ClosePreview(session);
                OnboardingTests.PlayMatch(session, 1);
                OnboardingTests.Collect(session, "First win!");
                OnboardingTests.ClosePreview(session);

                // Arnold from the bench in Seidel's place, saved on the phone (ChangeFormationLocal).
                session.Do("click Canvas/Navigation/Navigation(Clone)/SquadButton/button");
                session.WaitFor(Squad + "BenchButton");
                session.Do("click " + Squad + "BenchButton", "drag " + Squad + "BenchView/BenchScrollList/content/BenchPlayerCell(Clone) " + Squad + "SquadPlayersContainer/SquadPlayer(Clone)#6");
                OnboardingTests.Click(session, Squad + "SaveFormationView/applyChangesButton");
                session.WaitFor("ModalSuccess(Clone)");
                var formation = string.Join(";", Get<IUserTeam>(session).Formation);
                var coins = Get<IEconomyModel>(session).coins;
                Assert.Contains("[u12, [GridPoint: x=4, y=3]]", formation);

                session.Start();
                session.WaitFor("GameStopped(Clone)");
                Assert.Equal(TaskType.None, Get<ITaskManager>(session).GetActiveTaskType());
                Assert.NotEqual(coins, Get<IEconomyModel>(session).coins);

                Get<ICommandBinder>(session).Bind<ResumeSignal>().To<LoadConfigs>().To<ApplyPersistedGamestate>().InSequence();
                Get<ResumeSignal>(session).Dispatch();
                for (var i = 0; i < 100 && Get<ITaskManager>(session).GetActiveTask() == null; i++)
                {
                    session.Host.Wait(0.2f);
                    System.Threading.Thread.Sleep(20);
                }

                Assert.Equal(TaskType.task_select_tactic, Get<ITaskManager>(session).GetActiveTaskType());
                Assert.Equal("Glory Town", Get<IUserController>(session).userName);
                Assert.Equal(formation, string.Join(";", Get<IUserTeam>(session).Formation));
                Assert.Equal(coins, Get<IEconomyModel>(session).coins);
            }
        }

        private static T Get<T>(GameSession session)
        {
            return session.Host.Init.InjectionBinder.GetInstance<T>();
        }
    }
}
