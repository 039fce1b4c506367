using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.Teams
{
    public interface ISimpleLeagueCellProvider : IAssetProvider<SimpleLeagueCell, LeagueItem>
    {
    }
}
