/*
 * Immutable bundle of tooltip settings: a localization key, a parent transform, an offset and a
 * duration. The constructor fixes all four, since the setters are private.
 */
using UnityEngine;

namespace Alsanor.RoadToGlory.View
{
    public class TooltipConfiguration
    {
        public string MessageKey { get; private set; }
        public Transform Parent { get; private set; }
        public Vector2 Offset { get; private set; }
        public float Duration { get; private set; }

        public TooltipConfiguration(string messageKey, Transform parent, Vector2 offset, float duration)
        {
            MessageKey = messageKey;
            Parent = parent;
            Offset = offset;
            Duration = duration;
        }
    }
}
