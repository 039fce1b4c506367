/*
 * Declares a formation map from player ID strings to GridPoint and an OnFormationChange event. It
 * also declares methods to read, replace, move and swap the map's entries.
 */
using System;
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Teams
{
    public interface IFormationViewModel
    {
        event Action OnFormationChange;

        Dictionary<string, GridPoint> viewFormation { get; }

        Dictionary<string, GridPoint> CopyViewFormation();

        void SetViewFormation(Dictionary<string, GridPoint> formation);

        bool UpdatePlayerPosition(GridPoint position, string playerID);
        void SubstitutePlayer(string currentId, string substitueID);
    }
}
