/*
 * Keeps the registered feature tutorial configs and picks the one to show for a screen. That is
 * the first config, in registration order, whose view type matches, whose task the task manager
 * reports as resolved, and which has no stored seen-marker. The marker is a text entry in
 * BaconStorage keyed by the config's ToString. SetFeatureTutorialSeen writes it and
 * isNotSeenBefore reads it back, so both must use the same key.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Models {
    public class FeatureTutorialsModel : IFeatureTutorialsModel {

        private readonly List<FeatureTutorialVO> _configs = new List<FeatureTutorialVO>();

        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public IBaconStorage BaconStorage { get; set; }

        public void AddFeatureTutorial(FeatureTutorialVO vo)
        {
            _configs.Add(vo);
        }

        public FeatureTutorialVO GetFeatureTutorialVOForScreen(ViewType viewType)
        {
            // Duplicate configs are kept, so registration order decides which matching config
            // wins.
            foreach (FeatureTutorialVO vo in _configs) {
                if (vo.ViewType == viewType 
                    && TaskManager.IsTaskResolved(vo.TaskType) 
                    && isNotSeenBefore(vo)) {
                    return vo;
                }
            }

            return null;
        }

        public bool HasSeenScreen(ViewType viewType)
        {
            // Returns true when an unseen tutorial with a resolved task exists for the screen.
            return GetFeatureTutorialVOForScreen(viewType) != null;
        }


        public void SetFeatureTutorialSeen(FeatureTutorialVO vo)
        {
            BaconStorage.SaveText(vo.ToString(), "x", true);
        }


        private bool isNotSeenBefore(FeatureTutorialVO vo)
        {
            // Any non-empty stored value counts as seen.
            return string.IsNullOrEmpty(BaconStorage.LoadText(vo.ToString()));
        }
    }
}
