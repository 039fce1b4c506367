using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.Ftue
{
    public interface ITransferDetailTutorial
    {
        void ShowTutorial(TransferDetailView view, Transfer.BiddingTransferMarketPlayer biddingTransferMarketPlayer);
    }
}
