/*
 * Describes one multi-step tutorial step: its text key, the speech box's vertical offset, the
 * objects raised above the popup, and whether those objects take clicks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.Ftue
{
    public class TutorialStepInfo
    {
        public string DescriptionKey;
        public int SpeechContainerYOffsetToCenter;
        public List<GameObject> HighlightedGameObjects = new List<GameObject>();
        public bool AllowInteraction;
    }
}
