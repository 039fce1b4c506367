/*
 * Turns a ScrollRect into a pager that snaps horizontally between its content's children, placed
 * one viewport width apart. SetupLayout must run first: it places the pages, caches each page's
 * content x position and shows the first page. OnEndDrag then judges each drag against
 * swipeThreshold and an optional forward cap, and the content is tweened with DOTween to a cached
 * position. OnAnimationStart is raised for drag-driven moves. Public methods take 0-based page
 * indices, while MoveToScreen takes a 1-based screen number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Alsanor.RoadToGlory.UI
{
    [RequireComponent(typeof(ScrollRect))]
    public class HorizontalScrollSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        //Constants
        private static float DURATION = 0.3f;

        //Unity UI
        private ScrollRect scrollRect;
        private Transform scrollContainer;
        private RectTransform scrollContainerRectTransform;

        //Data
        private int containerSize;
        private int screensCount = 1;
        private Vector2 startDragPosition;
        /// <summary>
        /// Content local x for each page index, filled by CachePagePositions.
        /// </summary>
        private List<float> positions = new List<float>();
        private int startDragScreen;

        //Delegate
        public delegate void AnimationStart(int index);
        public event AnimationStart OnAnimationStart;

        //Config
        public float swipeThreshold;

        //Variables
        private int _maxHorizontalIndex = -1;


        public void SetupLayout()
        {
            scrollRect = GetComponent<ScrollRect>();
            scrollContainer = scrollRect.content;
            screensCount = scrollContainer.childCount;
            scrollContainerRectTransform = scrollContainer.GetComponent<RectTransform>();

            // Pages must be placed and the content resized before caching, because the cached
            // positions depend on the content width. Caching leaves the view on the last page, so
            // MoveToScreen(1) must come after it.
            DistributePages();
            CachePagePositions();
            MoveToScreen(1);

            containerSize = (int) scrollContainerRectTransform.offsetMax.x;
        }

        public void LockScreenOnIndex(int index)
        {
            if (index >= 0 && index < screensCount)
            {
                MoveToScreen(index + 1);
                scrollRect.horizontal = false;
            }
        }

        public void Lock()
        {
            scrollRect.horizontal = false;
        }

        public void Unlock()
        {
            scrollRect.horizontal = true;
        }

        public void ResetToFirstScreen()
        {
            MoveToScreen(1);
        }

        public void AnimateToIndex(int index)
        {
            if (index >= 0 && index < screensCount)
            {
                float positionX = positions[index];
                scrollContainer.DOLocalMoveX(positionX, DURATION);
            }
        }

        public int CurrentScreen()
        {
            // Maps the normalized scroll position to the nearest page. For example, 0.7 with four
            // pages gives 0.7 * 3 = 2.1, which rounds to index 2.
            return Mathf.RoundToInt(scrollRect.horizontalNormalizedPosition * (screensCount - 1));
        }

        /// <summary>
        /// Setting -1 removes the cap. The cap only limits forward swipes in OnEndDrag, not
        /// AnimateToIndex or locking.
        /// </summary>
        public void SetMaximumHorizontalIndex(int index)
        {
            _maxHorizontalIndex = index;
        }

        // Private Methods
        private void MoveToScreen(int screenNumber)
        {
            // Screen 3 of 4 gives 2 / 3 ≈ 0.667.
            scrollRect.horizontalNormalizedPosition = (float)(screenNumber - 1) / (float) (screensCount - 1);
        }

        private void SwipeTo(int nextScreen)
        {
            if (nextScreen >= 0 && nextScreen < screensCount)
            {
                AnimateToIndex(nextScreen);

                if (OnAnimationStart != null) {
                    OnAnimationStart(nextScreen);
                }
            }
            else
            {
                // An out-of-range target, such as -1 from the first page, snaps back to the
                // nearest page without raising the event.
                AnimateToIndex(CurrentScreen());
            }
        }

        private void CachePagePositions()
        {
            positions.Clear();
            for (int screen = 0; screen < screensCount; screen++)
            {
                scrollRect.horizontalNormalizedPosition = (float)screen / (float) (screensCount - 1);
                positions.Add(scrollContainer.localPosition.x);
            }
        }

        private void DistributePages()
        {
            float rectWidth = GetComponent<RectTransform>().rect.width;

            int childCount = scrollContainer.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                RectTransform child = scrollContainer.transform.GetChild(i).GetComponent<RectTransform>();
                // The width is truncated to an int before use. With a width of 800 and three
                // children, pages sit at x 0, 800 and 1600, and the content width delta below
                // becomes 1600.
                int pageSpacing = i * (int) rectWidth;
                child.anchoredPosition = new Vector2(pageSpacing, 0f);
            }

            int containerSizeDelta = (int) rectWidth * (scrollContainer.transform.childCount - 1);
            scrollContainerRectTransform.sizeDelta = new Vector2(containerSizeDelta, scrollContainerRectTransform.sizeDelta.y);
        }

        // IBeginDragHandler + IEndDragHandler Public Methods
        public void OnBeginDrag(PointerEventData eventData)
        {
            startDragPosition = eventData.position;
            // The page is captured at drag start because the ScrollRect moves the content during
            // the drag.
            startDragScreen = CurrentScreen();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (scrollRect.horizontal)
            {
                // Positive when the pointer moved left, which advances to the next page. For
                // example, start 400 and end 300 give 100.
                float xDelta = startDragPosition.x - eventData.position.x;
                float swipeDistance = System.Math.Abs(xDelta);
                if (swipeDistance >= swipeThreshold)
                {
                    int nextScreen = xDelta > 0.0f ? startDragScreen + 1 : startDragScreen - 1;
                    bool allowSwipe = _maxHorizontalIndex == -1 || nextScreen <= _maxHorizontalIndex;
                    if (allowSwipe)
                    {
                        SwipeTo(nextScreen);
                        return;
                    }
                }
                // Short swipes and capped swipes animate back to the starting page, still raising
                // OnAnimationStart with that index.
                SwipeTo(startDragScreen);
            }
        }
    }
}
