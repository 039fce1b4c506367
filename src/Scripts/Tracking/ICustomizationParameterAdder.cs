/*
 * Returns parameters for a customization kind and an integer item ID.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface ICustomizationParameterAdder
    {
        Dictionary<string, object> AddParameters(CustomizationTrackingType type, int itemId);
    }
}
