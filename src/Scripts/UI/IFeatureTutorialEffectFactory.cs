/*
 * Declares one parameterless void call that takes no view argument.
 */
namespace Alsanor.RoadToGlory.UI
{
    public interface IFeatureTutorialEffectFactory
    {
       void AddEffectsToCurrentView();
    }
}
