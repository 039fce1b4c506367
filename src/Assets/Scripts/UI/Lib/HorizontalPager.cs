/*
 * Keeps a swipeable page strip, an optional button bar and optional bullet toggles on one shared
 * page index, finding all three among its children in Awake. A button click tweens the strip to
 * that page. A swipe, reported by the strip's animation-start event, moves the button highlight.
 * Both paths then run SetToggleToIndex, which updates the bullets and raises OnIndexChanged. Start
 * lays the strip out only after every Awake has run.
 */
using System;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class HorizontalPager : MonoBehaviour
    {
        private HorizontalScrollBullets bullets;
        private HorizontalScrollSnap scrollSnap;
        private HorizontalScrollButtonBar buttonBar;
        /// <summary>
        /// Raised with the new index whenever the toggles are set, including when the pager is
        /// locked or reset.
        /// </summary>
        public Action<int> OnIndexChanged;

        public bool IsLocked { get; private set; }
        public int CurrentIndex => scrollSnap != null ? scrollSnap.CurrentScreen() : 0;

        public void LockOnIndex(int index)
        {
            if(scrollSnap != null)
            {
                scrollSnap.LockScreenOnIndex(index);
            }

            if(buttonBar != null)
            {
                buttonBar.LockOnButtonIndex(index);
            }

            // The bullets and listeners get the index even when the strip ignores it for being out
            // of range.
            SetToggleToIndex(index);
            IsLocked = true;
        }

        public void ResetIndex()
        {
            scrollSnap.ResetToFirstScreen();
            buttonBar.ResetHighlightToFirstIndex();
            SetToggleToIndex(0);
        }

        public void Unlock()
        {
            if(scrollSnap != null)
            {
                scrollSnap.Unlock();
            }

            if(buttonBar != null)
            {
                buttonBar.UnlockButtons();
            }
            IsLocked = false;
        }

        void Awake()
        {
            scrollSnap = GetComponentInChildren<HorizontalScrollSnap>();
            buttonBar = GetComponentInChildren<HorizontalScrollButtonBar>();
            bullets = GetComponentInChildren<HorizontalScrollBullets>();

            if (buttonBar != null)
            {
                buttonBar.OnButtonClick += HandleOnButtonClick;
            }

            if (scrollSnap != null)
            {
                scrollSnap.OnAnimationStart += HandleOnAnimationStart;
            }
        }

        void Start()
        {
            if (scrollSnap != null)
            {
                scrollSnap.SetupLayout();
            }
        }

        void HandleOnAnimationStart(int index)
        {
            if (buttonBar != null)
            {
                buttonBar.MoveHighlightToButtonIndex(index);
            }
            SetToggleToIndex(index);
        }

        void HandleOnButtonClick(int index)
        {
            if (scrollSnap != null)
            {
                // AnimateToIndex does not raise the strip's animation-start event, so a click does
                // not loop back into HandleOnAnimationStart.
                scrollSnap.AnimateToIndex(index);
            }
            SetToggleToIndex(index);
        }

        void SetToggleToIndex(int index)
        {
            if(bullets != null)
            {
                bullets.EnableToggleAtIndex(index);
            }

            if(OnIndexChanged != null)
            {
                OnIndexChanged(index);
            }
        }
    }

}//Close namespace	
