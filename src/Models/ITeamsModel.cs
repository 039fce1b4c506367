/*
 * Collection of teams that can be listed, added to, and searched by id.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models {
    public interface ITeamsModel {
        IList<Team> All { get; }

        void Add(Team team);

        Team GetTeamById(string teamId);
    }
}
