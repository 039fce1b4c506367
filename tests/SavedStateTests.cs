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

        // The second start of a data folder shows the game-shutdown view (the date check stays in force) and stops
        // before the onboarding goes on: the restore is run as ContinueFtue runs it, through ApplyPersistedGamestate.
        [Fact]
        public void OnboardingLeftHalfWayIsReadBackFromTheDataFolder()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.WaitFor("ModalSubmitTeamName(Clone)");
                session.Do("click " + Popup + "ContinueButton", "click " + Popup + "ContinueButton",
                    "type " + Popup + "TeamNameInputField Glory Town", "click " + Popup + "SubmitButton");
                session.WaitFor("ModalFtueCollect(Clone)");
                session.Do("click Canvas/PopUp/ModalFtueCollect(Clone)/CollectButton");
                session.WaitFor("ModalFtuePreview(Clone)");
                var coins = Get<IEconomyModel>(session).coins;
                var formation = string.Join(";", Get<IUserTeam>(session).Formation);

                session.Start();
                Assert.Contains("GameStopped(Clone)", session.WaitFor("GameStopped(Clone)"));
                Assert.NotEqual(coins, Get<IEconomyModel>(session).coins);

                // the configs from the data folder's cache (LoadConfigs), then the saved state, as the start and ContinueFtue run them
                var commands = Get<ICommandBinder>(session);
                commands.Bind<ResumeSignal>().To<LoadConfigs>().To<ApplyPersistedGamestate>().InSequence();
                Get<ResumeSignal>(session).Dispatch();
                session.Host.Wait(2f);

                Assert.Equal(TaskType.task_win_match_1, Get<ITaskManager>(session).GetActiveTaskType());

                Assert.Equal("Glory Town", Get<IUserController>(session).userName);
                Assert.Equal(coins, Get<IEconomyModel>(session).coins);
                Assert.Equal(20000 + 1000, coins);
                Assert.Equal(formation, string.Join(";", Get<IUserTeam>(session).Formation));
            }
        }

        public class ResumeSignal : Signal
        {
        }

        private static T Get<T>(GameSession session)
        {
            return session.Host.Init.InjectionBinder.GetInstance<T>();
        }
    }
}
