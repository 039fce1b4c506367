using System;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Util
{
    public class SessionUtil : ISessionUtil
    {
        [Inject]
        public ITeamUtil TeamUtil { get; set; }

        [Inject]
        public MatchPlayedSignal MatchPlayedSignal { get; set; }

        private DateTime _sessionStart = DateTime.UtcNow;

        public int CurrentSessionTime
        {
            get { return (int)(DateTime.UtcNow - _sessionStart).TotalSeconds; }
        }

        public int Rounds { get; private set; }

        public float LevelAtSessionStart { get; private set; }

        public void Initialize()
        {
            _sessionStart = DateTime.UtcNow;
            Rounds = 0;
            LevelAtSessionStart = TeamUtil.RoundedLevelForMyTeam();
            MatchPlayedSignal.RemoveListener(OnMatchPlayed);
            MatchPlayedSignal.AddListener(OnMatchPlayed);
        }

        private void OnMatchPlayed(MatchSchedule schedule)
        {
            Rounds++;
        }
    }
}
