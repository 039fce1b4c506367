// Stand-in for DOTween's shortcut extensions (DG.Tweening) on transforms, graphics, canvas groups and audio sources.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, a =>
            {
                var color = target.color;
                color.a = a;
                target.color = color;
            }, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, a => target.alpha = a, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float endValue, float duration)
        {
            return DOTween.To(() => target.volume, v => target.volume = v, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.To(() => target.fillAmount, f => target.fillAmount = f, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.anchoredPosition, p => target.anchoredPosition = Snap(p, snapping), endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position, p => target.position = Snap(p, snapping), endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, p => target.localPosition = Snap(p, snapping), endValue, duration).SetTarget(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.x, x =>
            {
                var position = target.localPosition;
                position.x = snapping ? (float)System.Math.Round(x) : x;
                target.localPosition = position;
            }, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale, s => target.localScale = s, new Vector3(endValue, endValue, endValue), duration).SetTarget(target);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        private static Vector2 Snap(Vector2 value, bool snapping)
        {
            return snapping ? new Vector2((float)System.Math.Round(value.x), (float)System.Math.Round(value.y)) : value;
        }

        private static Vector3 Snap(Vector3 value, bool snapping)
        {
            return snapping ? new Vector3((float)System.Math.Round(value.x), (float)System.Math.Round(value.y), (float)System.Math.Round(value.z)) : value;
        }
    }
}
