using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class ProductItemView : MonoBehaviour
    {
        public TextMeshProUGUI GainLabel;
        public TextMeshProUGUI CostLabel;
        public Button BuyButton;
    }
}
