/*
 * Provides the team name labels and the scroll area that timeline cells are appended to in call
 * order.
 */
using Alsanor.RoadToGlory.Mediators;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.View
{
    public class MatchTimelineView : MediatorView
    {
        public TextMeshProUGUI HomeTeamLabel;
        public TextMeshProUGUI AwayTeamLabel;
        public ScrollRect TimelineScrollRect;

        public void OnValidate()
        {
        }

        public void AddToTimeline(Transform cell)
        {
            cell.SetParent(TimelineScrollRect.content);
            // The scale is reset after reparenting so that a pooled cell does not keep a scale
            // left from its previous parent.
            cell.localScale = Vector3.one;
        }
    }
}
