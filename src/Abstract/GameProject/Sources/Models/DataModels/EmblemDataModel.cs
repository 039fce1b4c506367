/*
 * Builds the emblem catalogue once after injection and resolves emblem ids, including the user's
 * chosen one, to sprites from the asset cache.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Models
{
    public class EmblemDataModel : IEmblemDataModel
    {
        private const string DefaultEmblem = "icon_not_prepared";
        private const int TotalEmblemCount = 49;
        private readonly List<EmblemData> _emblemsData = new List<EmblemData>(TotalEmblemCount);

        [Inject]
        public IAssetsCache AssetCache { get; set; }
        [Inject]
        public IUserCustomizationData UserCustomizationData { get; set; }

        [PostConstruct]
        public void PostConstruct()
        {
            // Creates ids from 0 up to and including TotalEmblemCount. Names and sprite names are
            // one-based, so id 0 maps to "icon_emblem_01" and id 9 maps to "icon_emblem_10".
            for (var i = 0; i <= TotalEmblemCount; i++)
            {
                _emblemsData.Add(new EmblemData {
                    Id = i,
                    Name = "Emblem " + (i + 1),
                    SpriteName = "icon_emblem_" + (i + 1).ToString("00")
                });
            }
        }

        public Sprite GetUserEmblem()
        {
            return GetEmblem(UserCustomizationData.EmblemId);
        }

        public Sprite GetEmblem(int id)
        {
            var emblemData = GetEmblemData(id);
            // Falls back to DefaultEmblem when the entry has no sprite name.
            return AssetCache.GetSpriteByName(emblemData.SpriteName ?? DefaultEmblem);
        }

        public EmblemData GetEmblemData(int id)
        {
            // SingleOrDefault throws if two entries share an id; the ids built in PostConstruct
            // are distinct.
            return EmblemsData.SingleOrDefault(x => x.Id == id);
        }

        public List<EmblemData> EmblemsData
        {
            get { return _emblemsData; }
        }
    }
}
