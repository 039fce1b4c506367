/*
 * Registers feature tutorials, finds the tutorial for a screen's ViewType, and records which
 * screens have had their tutorial seen.
 */
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Models
{
    public interface IFeatureTutorialsModel {
        void AddFeatureTutorial(FeatureTutorialVO vo);
        FeatureTutorialVO GetFeatureTutorialVOForScreen(ViewType viewType);
        bool HasSeenScreen(ViewType viewType);
        void SetFeatureTutorialSeen(FeatureTutorialVO vo);
    }
}
