/*
 * Shows localized text and fades its CanvasGroup in and out over 0.5 s with DOTween.
 */
using DG.Tweening;
using UnityEngine;
using System;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Util.Extensions;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    public class Tooltip : MonoBehaviour
    {
        public TextMeshProUGUI Text;

        private CanvasGroup _canvasGroup;

        public void OnEnable()
        {
            // Each enable fetches the CanvasGroup and starts it fully transparent, so the tooltip
            // stays invisible until FadeIn runs.
            _canvasGroup = GetComponent<CanvasGroup>();
            _canvasGroup.alpha = 0f;
        }

        public void UpdateText(string messageKey)
        {
            // Looks up the localization service each time, turning the key into the shown text.
            string translatedText = this.GetService<ILocalizationService>().GetText(messageKey);
            Text.text = translatedText;
        }

        public void FadeIn()
        {
            _canvasGroup.DOFade(1f, 0.5f);
        }

        public void FadeOut(Action callback)
        {
            // callback runs only once the 0.5 s fade to zero alpha completes.
            _canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                callback();
            });
        }
    }
}
