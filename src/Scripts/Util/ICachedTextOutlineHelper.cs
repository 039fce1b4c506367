/*
 * Sets a TextMeshPro label's outline from an OutlineWidth and a Unity Color.
 */
using TMPro;
using UnityEngine;

namespace Alsanor.RoadToGlory.Util
{
    public interface ICachedTextOutlineHelper
    {
        void SetLabelOutlineColorCached(TextMeshProUGUI label, OutlineWidth outlineWidth, Color color);
    }
}
