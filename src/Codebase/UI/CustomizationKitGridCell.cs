using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public abstract class CustomizationKitGridCell : MonoBehaviour, IPointerClickHandler
    {
        public TextMeshProUGUI HeaderLabel;
        public Image IsPickedIndicatorImage;
        public Image IsPickedHighlightImage;
        public int Id;
        
        public abstract void OnPointerClick(PointerEventData eventData);

        public void EnablePickedHighlight(bool var)
        {
            IsPickedIndicatorImage.gameObject.SetActive(var);
            IsPickedHighlightImage.gameObject.SetActive(var);
        }

        public abstract void RemoveListeners();
    }
}
