/*
 * Shows a player's name in a TextMeshPro label, with a thick black outline applied through the
 * cached outline helper and a colour that callers can change.
 */
using UnityEngine;
using TMPro;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.UI
{
    public class NameElement : AbstractTeamPlayerDisplayElement
    {
        [SerializeField]
        private TextMeshProUGUI PlayerNameLabel;

        public override TeamPlayerElementType Type
        {
            get
            {
                return TeamPlayerElementType.name;
            }
        }
        
        public void Setup(string playerName, ICachedTextOutlineHelper outlineHelper)
        {
            PlayerNameLabel.text = playerName;
            outlineHelper.SetLabelOutlineColorCached(PlayerNameLabel, OutlineWidth.Thick, Color.black);
            // Setup always restores white, so any tint from an earlier SetColor call is dropped.
            SetColor(Color.white);
        }

        public void SetColor(Color color)
        {
            PlayerNameLabel.color = color;
        }
    }
}
