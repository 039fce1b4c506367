/*
 * Tracks newly added transfer-market players by id, with a settable OnChange callback, a flag for
 * whether any exist, and clearing.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.Models
{
    public interface INewlyAddedPlayersModel
    {
        Action OnChange { get; set; }

        bool HasNewPlayers { get; }

        void AddPlayer(TransferMarketPlayer transferMarketPlayer);

        void Clear();

        bool ContainsPlayer(string playerId);

        IList<string> GetPlayerIds();
    }
}
