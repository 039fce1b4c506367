namespace Alsanor.RoadToGlory.View
{
    public interface IViewTypeHelper
    {
        bool IsViewTypeNavigationView(ViewType viewType);
    }
}
