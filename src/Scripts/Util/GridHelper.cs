using System;
using UnityEngine;

namespace Alsanor.RoadToGlory.Util
{
    // Setup field: x 1..PLAYER_GRID_WIDTH across, y 1 (front) .. PLAYER_GRID_HEIGHT (own goal).
    // Playing field: x 1..FIELD_WIDTH across, y 1..FIELD_HEIGHT from one goal line to the other.
    public class GridHelper : IGridHelper
    {
        public Vector2 PlayerSetupToPlayingFieldPosition(GridPoint point, bool isFacingUp, Rect fieldGrid)
        {
            float x = point.x - (Constants.PLAYER_GRID_WIDTH + 1) / 2f;
            float y = (Constants.PLAYER_GRID_HEIGHT + 1) / 2f - point.y;
            return isFacingUp ? new Vector2(x, y) : new Vector2(-x, -y);
        }

        public GridPoint PlayingFieldToSetupField(GridPoint point, AttackingDirection direction)
        {
            int x = point.x;
            int y = point.y;
            if (direction == AttackingDirection.Down)
            {
                x = Constants.FIELD_WIDTH + 1 - x;
                y = Constants.FIELD_HEIGHT + 1 - y;
            }
            int setupY = 1 + (int)Math.Round((y - 1) * (Constants.PLAYER_GRID_HEIGHT - 1) / (float)(Constants.FIELD_HEIGHT - 1));
            setupY = Math.Max(1, Math.Min(Constants.PLAYER_GRID_HEIGHT, setupY));
            x = Math.Max(1, Math.Min(Constants.PLAYER_GRID_WIDTH, x));
            return new GridPoint(x, setupY);
        }
    }
}
