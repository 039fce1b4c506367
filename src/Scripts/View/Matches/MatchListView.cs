/*
 * Holds the scroll list whose content receives cells and separators, plus the practice match
 * button, its label and notification dot.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
    public class MatchListView : MediatorView
    {
        public ScrollRect matchList;
        public Button schedulePracticeMatchButton;
        public TextMeshProUGUI schedulePracticeMatchLabel;
        public Image notificationDot;
        
    }
}
