/*
 * Extends the generic transfer market for BiddingTransferMarketPlayer. It adds add and remove
 * calls, three events that each carry one player, and calls that put a player into an auction or
 * mark its auction won or lost.
 */
using System;

namespace Alsanor.RoadToGlory.Transfer
{
    public interface IBiddingTransferMarket : ITransferMarket<BiddingTransferMarketPlayer>
    {
        event Action<BiddingTransferMarketPlayer> OnBiddedOnNewPlayer;
        event Action<BiddingTransferMarketPlayer> OnBiddingTransferMarketPlayerVanished;
        event Action<BiddingTransferMarketPlayer> OnBiddingTransferMarketPlayerAdded;

        void RemovePlayer(BiddingTransferMarketPlayer biddingTransferMarketPlayer);

        void AddPlayer(BiddingTransferMarketPlayer biddingTransferMarketPlayer);

        void JoinAuctionFor(BiddingTransferMarketPlayer biddingTransferMarketPlayer);

        /// <summary>
        /// The lost variant takes both reclaimTokens and claimCost, while the won variant takes
        /// only claimCost.
        /// </summary>
        void SetAuctionLostForPlayer(BiddingTransferMarketPlayer biddingTransferMarketPlayer, int reclaimTokens, int claimCost);

        void SetAuctionWonForPlayer(BiddingTransferMarketPlayer biddingTransferMarketPlayer, int claimCost);
    }
}
