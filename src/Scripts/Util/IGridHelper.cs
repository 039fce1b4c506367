/*
 * Converts a GridPoint to a Vector2 within a Rect, and one GridPoint to another for an
 * AttackingDirection.
 */
using UnityEngine;

namespace Alsanor.RoadToGlory.Util
{
    public interface IGridHelper
    {
        Vector2 PlayerSetupToPlayingFieldPosition(GridPoint point, bool isFacingUp, Rect fieldGrid);

        GridPoint PlayingFieldToSetupField(GridPoint point, AttackingDirection direction);
    }
}
