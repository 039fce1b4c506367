using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class SimpleTeamView : MonoBehaviour
    {
        public TextMeshProUGUI NameLabel;
        public Image Emblem;

        public void Setup(string teamName, Sprite emblem)
        {
            NameLabel.text = teamName;
            Emblem.sprite = emblem;
        }
    }
}
