using System;
using System.Collections;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class StackableNotificationCell : MonoBehaviour
    {
        public float AppearDuration = 0.5f;
        public float StayDuration = 2f;

        public event Action<StackableNotificationCell> OnShown;
        public event Action<StackableNotificationCell> OnClosed;

        public virtual void Initialize(object payload)
        {
        }

        public void Show(int speedCoefficient)
        {
            gameObject.SetActive(true);
            StartCoroutine(ShowAndClose(Mathf.Max(1, speedCoefficient)));
        }

        private IEnumerator ShowAndClose(int speedCoefficient)
        {
            yield return new WaitForSeconds(AppearDuration / speedCoefficient);
            OnShown?.Invoke(this);
            yield return new WaitForSeconds(StayDuration / speedCoefficient);
            OnClosed?.Invoke(this);
        }
    }
}
