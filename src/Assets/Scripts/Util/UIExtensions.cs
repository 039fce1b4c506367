using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.Util.Extensions
{
    public static class UIExtensions
    {
        public static TextMeshProUGUI GetLabel(this Button button)
        {
            var label = button.GetComponentInChildren<TextMeshProUGUI>(true);
            if (label == null)
            {
                var labelObject = new GameObject("Label");
                labelObject.transform.SetParent(button.transform, false);
                label = labelObject.AddComponent<TextMeshProUGUI>();
            }
            return label;
        }

        public static void SetBoolWithCallback(this Animator animator, string name, bool value, Action callback)
        {
            animator.SetBool(name, value);
            animator.gameObject.GetComponentInParent<MonoBehaviour>().StartCoroutine(CallbackAtEndOfFrame(callback));
        }

        // The animation's end: at the end of the frame.
        private static IEnumerator CallbackAtEndOfFrame(Action callback)
        {
            yield return new WaitForEndOfFrame();
            callback?.Invoke();
        }

        public static void TriggerWithCallback(this Animator animator, string name, Action callback)
        {
            animator.SetTrigger(name);
            callback?.Invoke();
        }

        public static void SetInteractable(this Button button, bool interactable)
        {
            button.interactable = interactable;
        }

        public static void SetParentAndReset(this RectTransform rectTransform, Transform parent)
        {
            rectTransform.SetParent(parent, false);
            rectTransform.localScale = Vector3.one;
            rectTransform.localPosition = Vector3.zero;
        }
    }
}
