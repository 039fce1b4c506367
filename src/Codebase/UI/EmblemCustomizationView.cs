using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
    public class EmblemCustomizationView : MediatorView
    {
        public CustomizationKitGrid CustomizationKitGrid;
    }
}
