/*
 * Holds the replay buttons and the icons MatchReplayControlsMediator toggles: play against the
 * pause container, and fast against slow.
 */
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI.Matches.PostMatch
{
    public class MatchReplayControlsView : MediatorView
    {
		public Button Restart;
		public Button StartPause;
        public Button FastForward;

        public Image IconPlay;
        public RectTransform PauseIconContainer;
        public Image IconFast;
        public Image IconSlow;

        public void OnValidate()
        {
        }
    }
}
