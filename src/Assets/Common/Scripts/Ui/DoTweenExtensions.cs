using System;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    /// <summary>
    /// Custom tweening extensions for DOTween classes
    /// </summary>
    public static class DoTweenExtensions
    {



        /// <summary>
        /// Use this for performant on the fly DOTween calls to Ui ScrollView verticalNormalizedPosition
        /// </summary>
        public static Tweener DOVerticalScrollTo(this ScrollRect target,
                                          float endValue,
                                          float duration)
        {
            return DOTween.To(() => target.verticalNormalizedPosition, x => target.verticalNormalizedPosition = x, endValue, duration);
        }

        /// <summary>
        /// Use this for performant on the fly DOTween calls to Ui ScrollView horizontalNormalizedPosition
        /// </summary>
        public static Tweener DOHorizontalScrollTo(this ScrollRect target,
                                                   float endValue,
                                                   float duration)
        {
            return DOTween.To(() => target.horizontalNormalizedPosition, x => target.horizontalNormalizedPosition = x, endValue, duration);
        }

        /// <summary>
        /// Sets the height of a RectTransform at once by adjusting its offset values around the pivot
        /// </summary>
        public static void DOSetHeight(this RectTransform rectTransform,
                                       int height)
        {
            var originalSize = rectTransform.rect.size;
            var sizeDifference = new Vector2(0, height) - originalSize;
            rectTransform.offsetMin -= new Vector2(0, sizeDifference.y * rectTransform.pivot.y);
            rectTransform.offsetMax += new Vector2(0, sizeDifference.y * (1 - rectTransform.pivot.y));
        }

        /// <summary>
        /// Performant on the fly DOTween calls to RectTransform offset values
        /// </summary>
        public static Tween DOOffset(this RectTransform target,
                                     Vector2 endValue,
                                     float duration)
        {
            return DOTween.To(() => new Vector4(target.offsetMin.x, target.offsetMin.y, target.offsetMax.x, target.offsetMax.y),
                              offset =>
                              {
                                  target.offsetMin = new Vector2(offset.x, offset.y);

                                  target.offsetMax = new Vector2(offset.z, Math.Max(0, offset.w));
                              },
                              new Vector4(endValue.x, endValue.y, endValue.x, endValue.y),
                              duration).SetTarget(target);
        }
    }
}
