using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class RatingQualityView : MonoBehaviour
    {
        public Image QualityImage;
        public Image SmallQualityImage;
        public TextMeshProUGUI RatingLabel;

        public Image ActiveQualityImage { get; private set; }

        public void SetRating(float rating, bool smallBackground)
        {
            QualityImage.gameObject.SetActive(!smallBackground);
            SmallQualityImage.gameObject.SetActive(smallBackground);
            ActiveQualityImage = smallBackground ? SmallQualityImage : QualityImage;
            RatingLabel.text = rating.ToString("0.0");
        }
    }
}
