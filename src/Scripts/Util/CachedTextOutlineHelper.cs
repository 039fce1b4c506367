using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Alsanor.RoadToGlory.Util
{
    public class CachedTextOutlineHelper : ICachedTextOutlineHelper
    {
        private static readonly Dictionary<OutlineWidth, float> Widths = new Dictionary<OutlineWidth, float>
        {
            { OutlineWidth.Thin, 0.1f },
            { OutlineWidth.Medium, 0.2f },
            { OutlineWidth.Thick, 0.3f }
        };

        private readonly Dictionary<TextMeshProUGUI, KeyValuePair<OutlineWidth, Color>> _applied = new Dictionary<TextMeshProUGUI, KeyValuePair<OutlineWidth, Color>>();

        public void SetLabelOutlineColorCached(TextMeshProUGUI label, OutlineWidth outlineWidth, Color color)
        {
            var style = new KeyValuePair<OutlineWidth, Color>(outlineWidth, color);
            KeyValuePair<OutlineWidth, Color> applied;
            if (_applied.TryGetValue(label, out applied) && applied.Equals(style))
            {
                return;
            }
            label.outlineWidth = Widths[outlineWidth];
            label.outlineColor = color;
            _applied[label] = style;
        }
    }
}
