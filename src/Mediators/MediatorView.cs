using System;
using System.Collections;
using UnityEngine;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class MediatorView : MonoBehaviour, IMediatableView
    {
        public event Action OnViewDidLoad;
        public event Action OnViewRendered;

        public bool IsViewLoaded { get; private set; }

        protected virtual void OnEnable()
        {
            if (!IsViewLoaded)
            {
                IsViewLoaded = true;
                OnViewDidLoad?.Invoke();
            }
            StartCoroutine(NotifyRendered());
        }

        private IEnumerator NotifyRendered()
        {
            yield return new WaitForEndOfFrame();
            if (gameObject.activeInHierarchy)
            {
                OnViewRendered?.Invoke();
            }
        }
    }
}
