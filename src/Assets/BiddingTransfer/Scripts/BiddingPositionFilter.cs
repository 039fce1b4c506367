/*
 * Keeps bidding-market players whose position is in a mutable list; a null or empty list means no
 * filtering at all. Add, Remove and Clear edit that list, and Clone copies its entries into a new
 * list so the copy can be changed on its own (a null list stays null).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;

public class BiddingPositionFilter : IBiddingFilter
{
    public List<PlayerTypes> Positions { get; set; }

    public BiddingPositionFilter()
    {
    }

    public IEnumerable<BiddingTransferMarketPlayer> Filter(IEnumerable<BiddingTransferMarketPlayer> transferMarketPlayers)
    {
        // Returns the input sequence itself, not a copied list.
        if (Positions == null || Positions.Count == 0)
            return transferMarketPlayers;

        // The state test sits inside Any, so with a non-empty list any player not in the
        // not_participating state passes, whatever its position.
        return transferMarketPlayers.Where(item => Positions.Any(type => type.Equals(item.PlayerData.position) || item.State != AuctionState.not_participating)).ToList();
    }

    public void Clear()
    {
        if (Positions == null) return;
        Positions.Clear();
    }

    public void Add(PlayerTypes playerType)
    {
        if (Positions == null) Positions = new List<PlayerTypes>();
        // Duplicates are allowed, and List.Remove drops only the first occurrence, so a position
        // added twice needs two removals.
        Positions.Add(playerType);
    }

    public void Remove(PlayerTypes playerType)
    {
        if (Positions == null) return;
        if (Positions.Contains(playerType))
            Positions.Remove(playerType);
    }

    public BiddingPositionFilter Clone()
    {
        var cloned = new BiddingPositionFilter();
        
        if (Positions != null)
        {
            var newPositions = new List<PlayerTypes>();
            foreach (var playerType in Positions)
            {
                newPositions.Add(playerType);
            }
            
            cloned.Positions = newPositions;

        }

        return cloned;
    }
}
