/*
 * Generic base whose type parameter must derive from TransferMarketPlayer; it exposes the players
 * and a CurrencyStatus for each player.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Transfer
{
    public interface ITransferMarket<T> where T : TransferMarketPlayer
    {
        IList<T> Players {get;}

        CurrencyStatus GetCurrencyStatusOfPlayer(T player);
    }
}
