/*
 * View for the tutorial newspaper popup: labels, a container for leaderboard cells, and a
 * pointer-click handler that forwards any click on it through OnViewTouched.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

namespace Alsanor.RoadToGlory.View
{
    public class FtuePromotionNewspaper : Alsanor.RoadToGlory.Mediators.MediatorView, IPointerClickHandler
    {
        [Header("Labels")]
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI SubTitleLabel;

        [Header("Components")]
        public RectTransform LeaderboardTransform;

        public void OnValidate()
        {
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Checked because no handler is attached before the mediator subscribes or after it
            // unsubscribes.
            if (OnViewTouched != null)
            {
                OnViewTouched();
            }
        }

        public System.Action OnViewTouched;
    }
}
