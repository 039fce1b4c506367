using Alsanor.RoadToGlory.LocalStorage;

using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.User;
using Xunit;

namespace RoadToGlory.Tests
{
    [Collection("game")]
    public class SavedStateTests
    {
        private const string Squad = "Canvas/Root/SquadTactics(Clone)/";

        [Fact]
        public void OnboardingLeftHalfWayIsReadBackFromTheDataFolder()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.NameTeam("Glory Town");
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
                var formation = string.Join(";", session.Get<IUserTeam>().Formation);
                var coins = session.Get<IEconomyModel>().coins;
                Assert.Contains("[u12, [GridPoint: x=4, y=3]]", formation);

                // What the phone kept is read back the way ApplyPersistedGamestate reads it at a start; the models
                // are changed first (a second start of the folder shows the game-shutdown view: the date check stays).
                session.Get<IEconomyModel>().coins = coins + 1;
                session.Get<IUserTeam>().SetFormation(new System.Collections.Generic.Dictionary<string, GridPoint>());
                session.Get<ILocalStorage>().ApplyPersistedGamestate();

                Assert.Equal(TaskType.task_select_tactic, session.Get<ITaskManager>().GetActiveTaskType());
                Assert.Equal("Glory Town", session.Get<IUserController>().userName);
                Assert.Equal(formation, string.Join(";", session.Get<IUserTeam>().Formation));
                Assert.Equal(coins, session.Get<IEconomyModel>().coins);
            }
        }

    }
}
