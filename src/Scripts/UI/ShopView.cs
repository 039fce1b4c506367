using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Tracking;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.View
{
    public class ShopView : MediatorView
    {
        // The shop-source value that means "opened without a missing currency".
        public const InsufficientFundsType None = InsufficientFundsType.none;

        public TextMeshProUGUI Title;
        public RectTransform ProductContainer;
        public Button CloseButton;
    }
}
