using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Ftue
{
    public interface ITutorialStepsProvider
    {
        int TotalSteps { get; }

        string TrackingKey { get; }

        TutorialStepInfo GetInfoForStep(int step);

        void OnStepChangedInView(MultiStepTutorialView view, int step);
    }
}
