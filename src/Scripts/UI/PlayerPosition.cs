using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.UI
{
    public class PlayerPosition : MonoBehaviour
    {
        public Image Background;
        public TextMeshProUGUI Label;

        public void Setup(PlayerTypes position, bool shortened)
        {
            SetupManually(this.GetService<ILocalizationHelper>().GetPlayerTypeName(position, shortened), global::Constants.ColorForType[position]);
        }

        public void SetupManually(string text, Color color)
        {
            Label.text = text;
            Background.color = color;
        }
    }
}
