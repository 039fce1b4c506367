using TMPro;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    /// <summary>
    /// A row comparing one statistic of two teams.
    /// </summary>
    public class StatListItem : MonoBehaviour
    {
        public TextMeshProUGUI statA;
        public TextMeshProUGUI statB;
        public TextMeshProUGUI statLabel;

        public void Render(string label, string valueA, string valueB)
        {
            statLabel.text = label;
            statA.text = valueA;
            statB.text = valueB;
        }
    }
}
