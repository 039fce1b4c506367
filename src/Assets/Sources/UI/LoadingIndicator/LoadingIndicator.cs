/*
 * Shows a spinning loading overlay while at least one caller holds an open request. Callers pass
 * any object as a request id to Show and the same object to Hide. The set of ids is a reference
 * count: the first id fades the overlay in, and removing the last one fades it out. Update rotates
 * the graphics only while ids remain, and ClearAndHide drops every request at once.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.View;

namespace Assets.Sources.UI.LoadingIndicator
{
    public class LoadingIndicator : MonoBehaviour
    {
        #pragma warning disable 0649
        public CanvasGroup CanvasGroup;
        public Image Circle;
        public Image Ball;
        #pragma warning restore 0649

        /// <summary>
        /// Outstanding request ids. A set, so showing the same id twice still needs only one Hide.
        /// </summary>
        private readonly HashSet<object> _showRequestIds = new HashSet<object>();
        
        /// <summary>
        /// Views whose ViewType ids never bring up the indicator; ShouldShowLoadingIndicator checks
        /// this list.
        /// </summary>
        private readonly List<ViewType> _skipForViewTypes = new List<ViewType>
        {
            ViewType.loading_screen,
            ViewType.notification_banner
        };

        public void Show(object showId)
        {
            if (!ShouldShowLoadingIndicator(showId))
            {
                return;
            }

            // While this flag is set the request is not recorded, so a later Hide with the same id
            // does nothing.
            if (Constants.IsLoadingShown)
            {
                return;
            }

            if (_showRequestIds.Contains(showId))
            {
                return;
            }
            
            // Only the first outstanding id starts the fade-in; later ids just join the set.
            if (_showRequestIds.Count == 0)
            {
                SetVisible(true);
            }

            _showRequestIds.Add(showId);
        }

        public void Hide(object showId)
        {
            if (!_showRequestIds.Contains(showId))
            {
                return;
            }

            _showRequestIds.Remove(showId);

            if (_showRequestIds.Count == 0)
            {
                SetVisible(false);
            }
        }
        
        public void Update()
        {
            if (_showRequestIds.Count == 0)
            {
                return;
            }

            // The two images turn in opposite directions at 200 degrees per second; at a deltaTime
            // of 0.016 each moves 3.2 degrees.
            Circle.transform.Rotate(0, 0, -200 * Time.deltaTime);
            Ball.transform.Rotate(0, 0, 200 * Time.deltaTime);
        }

        public bool IsVisible()
        {
            // blocksRaycasts is set at once while alpha tweens over 0.3 seconds, so this is true
            // from the moment the fade-in starts.
            return CanvasGroup.blocksRaycasts;
        }
        
        private void SetVisible(bool visible)
        {
            CanvasGroup.blocksRaycasts = visible;
            CanvasGroup.DOFade(visible ? 1 : 0, 0.3f);
        }
        
        /// <summary>
        /// Snaps alpha to 0 with no tween, whatever ids are still held.
        /// </summary>
        public void ClearAndHide()
        {
            _showRequestIds.Clear();
            CanvasGroup.alpha = 0;
            CanvasGroup.blocksRaycasts = false;
        }

        private bool ShouldShowLoadingIndicator(object showId)
        {
            // ViewType ids are filtered by the skip list; any other id is filtered by the text of
            // its ToString.
            if (showId is ViewType)
            {
                if (_skipForViewTypes.Contains((ViewType)showId))
                {
                    return false;
                }
            }
            else if (showId.ToString().Contains("get_market_players2"))
            {
                return false;
            }
            
            return true;
        }
    }
}
