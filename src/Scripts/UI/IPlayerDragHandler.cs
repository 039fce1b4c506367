namespace Alsanor.RoadToGlory.UI
{
    using UnityEngine;

    public interface IPlayerDragHandler
    {
        GridPoint GridPosition { get; set; }

        string PlayerId { get; set; }

        void MoveToPosition(Vector2 position);

        float GetOrderX();

        float GetOrderY();
    }
}
