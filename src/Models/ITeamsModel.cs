using System.Collections.Generic;
using Substance.Collections.Immutable;

namespace Alsanor.RoadToGlory.Models {
    public interface ITeamsModel {
        IList<Team> All { get; }

        void Add(Team team);

        Team GetTeamById(string teamId);
    }
}
