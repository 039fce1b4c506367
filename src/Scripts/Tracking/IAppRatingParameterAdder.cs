/*
 * Returns a string-to-object parameter dictionary for a ViewType and AppRatingAction pair.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface IAppRatingParameterAdder
    {
        Dictionary<string, object> AddParameters(ViewType type, AppRatingAction action);
    }
}
