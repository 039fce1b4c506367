namespace Alsanor.RoadToGlory.UI
{
    using RoadToGlory.Assets;
    using RoadToGlory.Models;
    using RoadToGlory.User;

    public interface IJerseyGridCellProvider : IAssetProvider<JerseyGridCell, JerseyData>
    {
    }
}
