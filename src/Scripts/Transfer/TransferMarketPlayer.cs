using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Transfer
{
    public class TransferMarketPlayer
    {
        public TeamPlayerData PlayerData { get; set; }
    }
}
