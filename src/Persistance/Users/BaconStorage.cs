/*
 * Stores small values and LitJson-serialised objects in Unity PlayerPrefs, and deletes per-player
 * bidding save files from the persistent data folder. Save and Load log any error and swallow it,
 * with Load then returning null. The list of compared player ids sits under one key and is changed
 * by reading the whole list, editing it and writing it back. Most writes reach disk only when
 * flush is requested; Delete flushes whenever it removes a key, and the HasUserWonAnyBidding
 * setter always flushes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Alsanor.RoadToGlory.Persistance
{
    public class BaconStorage : IBaconStorage
    {
        private const string PATH_USER_BIDDING_PLANS = "/UserBiddingPlans_";
        private const string KEY_COMPARED_PLAYERS = "compared_players";

        public bool Exists(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        /// <summary>
        /// If serialisation fails the error is only logged and the key keeps its earlier value.
        /// </summary>
        public void Save(string key, object obj, bool flush = false)
        {
            try
            {
                var str = LitJson.JsonMapper.ToJson(obj);
                SaveText(key, str, flush);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        public void Delete(string key)
        {
            if (PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
                PlayerPrefs.Save();
            }
        }

        public void SaveText(string key, string data, bool flush = false)
        {
            PlayerPrefs.SetString(key, data);
            if (flush)
            {
                PlayerPrefs.Save();
            }
        }

        public void SaveInt(string key, int data, bool flush = false)
        {
            PlayerPrefs.SetInt(key, data);
            if (flush)
            {
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// A missing key reads as 0, the same as a stored 0.
        /// </summary>
        public int LoadInt(string key)
        {
            return PlayerPrefs.GetInt(key, 0);
        }

        /// <summary>
        /// A missing key reads as an empty string.
        /// </summary>
        public string LoadText(string key)
        {
            return PlayerPrefs.GetString(key,string.Empty);
        }

        /// <summary>
        /// Returns null for a missing key or for stored text that cannot be mapped to T.
        /// </summary>
        public T Load<T>(string key) where T : class
        {
            try
            {
                if (this.Exists(key))
                {
                    return LitJson.JsonMapper.ToObject<T>(LoadText(key));
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
            return null;
        }

        public void DeleteUserBidForPlayer(string id)
        {
            // For id 42 this is the persistent data path followed by /UserBiddingPlans_42.sav; if
            // no such file exists, nothing happens.
            string path = Application.persistentDataPath + PATH_USER_BIDDING_PLANS + id + ".sav";
            if (!File.Exists(path))
            {
                return;
            }
            File.Delete(path);
        }

        /// <summary>
        /// Kept as an int under its own key, where 1 means true. The setter ignores the assigned
        /// value: it always stores 1 and flushes, so any assignment sets the flag.
        /// </summary>
        public bool HasUserWonAnyBidding
        {
            get
            {
                return (this.LoadInt("user_won_any_bidding") == 1);
            }

            set
            {
                this.SaveInt("user_won_any_bidding", 1, true);
            }
        }

        /// <summary>
        /// False when no list is stored or the stored list cannot be read.
        /// </summary>
        public bool IsPlayerCompared(string playerId)
        {
            List<string> comparedPlayers = Load<List<string>>(KEY_COMPARED_PLAYERS);
            
            return comparedPlayers != null 
                   && comparedPlayers.Contains(playerId);
        }

        public void DeleteComparedPlayer(string playerId)
        {
            List<string> comparedPlayers = Load<List<string>>(KEY_COMPARED_PLAYERS);
            
            
            if (comparedPlayers == null)
            {
                return;
            }
            
            // Remove takes out only the first match; SetPlayerCompared never adds an id that is
            // already present.
            comparedPlayers.Remove(playerId);
            
            // Saved without flush, so the change reaches disk only when PlayerPrefs is next saved.
            Save(KEY_COMPARED_PLAYERS, comparedPlayers);
        }

        public void SetPlayerCompared(string playerId)
        {
            List<string> comparedPlayers = Load<List<string>>(KEY_COMPARED_PLAYERS);

            if (comparedPlayers == null)
            {
                comparedPlayers = new List<string>();
            }

            // An id already in the list returns early, so nothing is written.
            if (comparedPlayers.Contains(playerId))
            {
                return;
            }

            comparedPlayers.Add(playerId);
            
            Save(KEY_COMPARED_PLAYERS, comparedPlayers);
        }
    }
}
