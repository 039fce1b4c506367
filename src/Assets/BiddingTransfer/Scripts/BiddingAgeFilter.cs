/*
 * Narrows a list of bidding-market players to an inclusive age range, 18 to 32 by default, and can
 * clone or reset that range.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Transfer;

public class BiddingAgeFilter : IBiddingFilter
{
    public static readonly Vector2 AgeSpan = new Vector2(18f, 32f);

    public int MinAge { get; set; }
    public int MaxAge { get; set; }

    public BiddingAgeFilter()
    {
        SetDefaultAge();
    }

    private void SetDefaultAge()
    {
        MinAge = (int) AgeSpan.x;
        MaxAge = (int) AgeSpan.y;
    }

    public IEnumerable<BiddingTransferMarketPlayer> Filter(IEnumerable<BiddingTransferMarketPlayer> transferMarketPlayers)
    {
        // && binds tighter than ||, so a player outside the range still passes in any state other
        // than not_participating. For example, with 20 to 25 a 30-year-old in_auction is kept.
        // ToList returns a snapshot.
        return transferMarketPlayers.Where(item => item.PlayerData.ageData.age >= MinAge && item.PlayerData.ageData.age <= MaxAge || item.State != AuctionState.not_participating).ToList();
    }

    public BiddingAgeFilter Clone()
    {
        var filter = new BiddingAgeFilter();
        filter.MinAge = MinAge;
        filter.MaxAge = MaxAge;
        return filter;
    }

    public void Reset()
    {
        SetDefaultAge();
    }
}
