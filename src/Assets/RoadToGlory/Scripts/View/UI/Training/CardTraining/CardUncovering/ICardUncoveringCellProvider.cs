using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.UI
{
    public interface ICardUncoveringCellProvider : IAssetProvider<CoveredCardGridCell, UnopenedCard>
    {
    }
}
