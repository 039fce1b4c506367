namespace Alsanor.RoadToGlory.UI
{
    using RoadToGlory.Assets;
    using RoadToGlory.Models;
    using RoadToGlory.User;

    public interface IEmblemGridCellProvider : IAssetProvider<EmblemGridCell, EmblemData>
    {
    }
}
