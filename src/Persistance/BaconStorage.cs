/*
 * Key-value storage for objects, text and ints, with helpers for user bids on players, a flag for
 * whether the user has won any bidding, and marks for compared players.
 */
using UnityEngine;

namespace Alsanor.RoadToGlory.Persistance {
    public interface IBaconStorage {
        bool Exists(string key);
        /// <summary>
        /// flush is false unless the caller passes true, and the same default applies to SaveText
        /// and SaveInt.
        /// </summary>
        void Save(string key, object obj, bool flush = false);
        void Delete(string key);

        void SaveText(string key, string data, bool flush = false);
        void SaveInt(string key, int data, bool flush = false);

        int LoadInt(string key);
        string LoadText(string key);
        /// <summary>
        /// The class constraint restricts Load to reference types.
        /// </summary>
        T Load<T>(string key) where T : class;

        void DeleteUserBidForPlayer(string id);

        bool HasUserWonAnyBidding { get; set; }
     
        bool IsPlayerCompared(string playerId);
        void DeleteComparedPlayer(string playerId);
        void SetPlayerCompared(string playerId);
    }
}
