/*
 * Chooses the auction button's label, token cost and interactability from a transfer player's
 * auction state. Each handled state maps to one localization key. A lost auction shows a reclaim
 * with tokens when any are reclaimable, and a discard confirmation otherwise. During a running
 * auction, the button locks once the user's ID appears among the bids, and any state outside the
 * handled ones throws.
 */
using System;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.UI.Transfer.BiddingDetails
{
    public class AuctionButtonRenderer : IAuctionButtonRenderer
    {
        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        public void RenderAuctionDetailsButton(AuctionButton auctionButton, BiddingTransferMarketPlayer player)
        {
            switch (player.State)
            {
                // Lobby
                case AuctionState.not_participating:
                    auctionButton.SetLabels("transfer_market_enterbid", player.NextBidInTokens);
                    auctionButton.Interactable = true;
                    break;

                case AuctionState.in_lobby:
                    auctionButton.SetLabels("transfer_market_bid", player.NextBidInTokens);
                    auctionButton.Interactable = false;
                    break;
                
                // In Auction
                case AuctionState.in_auction:
                    auctionButton.SetLabels("transfer_market_bid", player.NextBidInTokens);
                    // Bidding stays open only until one of the bids carries the user's ID as its
                    // team ID.
                    auctionButton.Interactable = !HasUserBidInThisRound(player, UserController.userID);
                    break;
                
                // Won Auction
                case AuctionState.auction_won:
                    auctionButton.SetLabels("transfer_market_add_player");
                    auctionButton.Interactable = true;
                    break;
                
                // Lost Auction
                case AuctionState.auction_loss:
                    // A positive ReclaimTokens shows the reclaim label with that count; zero or
                    // less falls back to the discard label with no cost panel.
                    if (player.ReclaimTokens > 0)
                    {
                        auctionButton.SetLabels("transfer_market_reclaim", player.ReclaimTokens);
                    }
                    else
                    {
                        auctionButton.SetLabels("transfer_market_confirm_discard");
                    }
                    auctionButton.Interactable = true;
                    break;
                
                default:
                    // Any new AuctionState value needs a case here, or rendering throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void DisableJoinAuction(AuctionButton auctionButton)
        {
            auctionButton.Interactable = false;
        }

        /// <summary>
        /// Scans the bids in order with a case-insensitive comparison and returns on the first
        /// match; an empty bid list gives false.
        /// </summary>
        bool HasUserBidInThisRound(BiddingTransferMarketPlayer player, string userId)
        {
            for (int i = 0, count = player.AuctionBids.Count; i < count; i++)
            {
                AuctionBid bid = player.AuctionBids[i];
                if (bid.TeamId.EqualsIgnoreCase(userId))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
