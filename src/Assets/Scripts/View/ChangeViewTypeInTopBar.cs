using strange.extensions.signal.impl;

namespace Alsanor.RoadToGlory.View
{
    public class ChangeViewTypeInTopBar : Signal<ViewType>
    {
    }
}
