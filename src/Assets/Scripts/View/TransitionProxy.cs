/*
 * Drives the open and close transitions of a view through the Animator on the same GameObject and
 * tracks whether the view is open, closed or mid-animation. Animated calls report completion
 * through an optional callback, while the immediate calls jump straight to the end state without
 * one.
 */
using System;
using UnityEngine;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.View
{
    public class TransitionProxy : MonoBehaviour
    {
        public enum TransitionState
        {
            Open,
            Closed,
            Animating
        }

        private Animator animator;
        /// <summary>
        /// Starts as Closed, so IsClosed is true before any transition has run.
        /// </summary>
        private TransitionState _state = TransitionState.Closed;

        private void Awake()
        {
            // Without an Animator the field stays null; the immediate methods then do nothing, and
            // animated calls run their callback at once while leaving the state unchanged.
            animator = GetComponent<Animator>();
        }

        public bool IsOpen()
        {
            return _state.Equals(TransitionState.Open);
        }

        public bool IsClosed()
        {
            return _state.Equals(TransitionState.Closed);
        }

        public void OpenView(Action onComplete = null)
        {
            TriggerAnimationWithCallback(true, onComplete);
        }

        public void CloseView(Action onComplete = null)
        {
            TriggerAnimationWithCallback(false, onComplete);
        }

        public void ImmediateClose()
        {
            // Skipped when the view is already closed, so a closed view is not crossfaded again;
            // ImmediateOpen has no such check.
            if (animator != null && !IsClosed())
            {
                animator.CrossFade("Close", 0f);
                _state = TransitionState.Closed;
            }
        }

        public void ImmediateOpen()
        {
            if (animator != null)
            {
                animator.CrossFade("Open", 0f);
                _state = TransitionState.Open;
            }
        }

        private void TriggerAnimationWithCallback(bool isOpen, Action onComplete = null)
        {
            if (animator != null)
            {
                // Stays Animating until the Animator callback fires, so IsOpen and IsClosed both
                // report false during the transition.
                _state = TransitionState.Animating;
                animator.SetBoolWithCallback("Open", isOpen, () =>
                {
                    _state = isOpen ? TransitionState.Open : TransitionState.Closed;

                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
            }
            else if(onComplete != null)
            {
                onComplete();
            }
        }
    }
}
