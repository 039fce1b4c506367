/*
 * Catalogue of 15 jersey entries with sprite names, plus helpers that turn a jersey id into a
 * sprite from the asset cache. The user's jersey comes from the home jersey id in the
 * customization data. A random jersey is derived from the hash of a seed string, so the same seed
 * maps to the same id while that hash stays the same. A large variant is chosen by appending
 * "_large" to the sprite name.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.User;
using UnityEngine;
using System.Linq;

namespace Alsanor.RoadToGlory.Models
{
    public class JerseyModel: IJerseyModel
    {
        private static readonly string DefaultJersey = "icon_not_prepared";

        [Inject]
        public IAssetsCache AssetCache { get; set; }

        [Inject]
        public IUserCustomizationData UserCustomizationData { get; set; }

        /// <summary>
        /// Static, so every instance shares this list, and JerseysData hands out this same list.
        /// Ids match list positions 0 to 14.
        /// </summary>
        private static readonly List<JerseyData> _jerseysData = new List<JerseyData>()
        {
            new JerseyData { Id = 0, Name = "Jersey 1", SpriteName = "jersey_01" },
            new JerseyData { Id = 1, Name = "Jersey 2", SpriteName = "jersey_02" },
            new JerseyData { Id = 2, Name = "Jersey 3", SpriteName = "jersey_03" },
            new JerseyData { Id = 3, Name = "Jersey 4", SpriteName = "jersey_04" },
            new JerseyData { Id = 4, Name = "Jersey 5", SpriteName = "jersey_05" },
            new JerseyData { Id = 5, Name = "Jersey 6", SpriteName = "jersey_06" },
            new JerseyData { Id = 6, Name = "Jersey 7", SpriteName = "jersey_07" },
            new JerseyData { Id = 7, Name = "Jersey 8", SpriteName = "jersey_08" },
            new JerseyData { Id = 8, Name = "Jersey 9", SpriteName = "jersey_09" },
            new JerseyData { Id = 9, Name = "Jersey 10", SpriteName = "jersey_10" },
            new JerseyData { Id = 10, Name = "Jersey 11", SpriteName = "jersey_11" },
            new JerseyData { Id = 11, Name = "Jersey 12", SpriteName = "jersey_12" },
            new JerseyData { Id = 12, Name = "Jersey 13", SpriteName = "jersey_13" },
            new JerseyData { Id = 13, Name = "Jersey 14", SpriteName = "jersey_14" },
            new JerseyData { Id = 14, Name = "Jersey 15", SpriteName = "jersey_15" },
        };

        public List<JerseyData> JerseysData
        {
            get { return _jerseysData; }
        }

        public Sprite GetUserJersey(bool large=false)
        {
            return GetJersey(UserCustomizationData.HomeJerseyId, large);
        }

        public Sprite GetRandomJersey(string seed, bool large=false)
        {
            // Maps the seed hash onto ids 1 to Count - 1, so id 0 is never chosen. With 15
            // entries, a hash of -30 gives 30 % 14 = 2, plus 1, which is id 3.
            int randomIndex = 1 + (Mathf.Abs(seed.GetHashCode()) % (JerseysData.Count -1));
            return GetJersey(randomIndex, large);
        }

        public Sprite GetJersey(int id, bool large=false)
        {
            JerseyData data = GetJerseyData(id);
            // The large flag only changes the sprite name looked up, e.g. "jersey_03" becomes
            // "jersey_03_large".
            var spriteName = large ? data.SpriteName + "_large" : data.SpriteName;
            return AssetCache.GetSpriteByName(spriteName);
        }

        public JerseyData GetJerseyData(int id)
        {
            // SingleOrDefault yields null for an unknown id and throws if two entries share the
            // id.
            return _jerseysData.SingleOrDefault(x => x.Id == id);
        }

    }
}
