using TMPro;
using UnityEngine;

namespace Alsanor.RoadToGlory.View
{
    public class LeagueTierInfoRow : MonoBehaviour
    {
        public TextMeshProUGUI NameLabel;
        public TextMeshProUGUI LevelsLabel;
        public TextMeshProUGUI OwnTierLabel;
    }
}
