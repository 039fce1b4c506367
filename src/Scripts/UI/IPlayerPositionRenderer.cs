/*
 * Declares one void call that takes a parent Transform and a list of PlayerTypes.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.UI
{
    public interface IPlayerPositionRenderer
    {
        void RenderPlayerPositionsList(Transform parent, List<PlayerTypes> playerTypes);
    }
}
