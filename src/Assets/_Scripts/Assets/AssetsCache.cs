using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.Assets
{
    public class AssetsCache : IAssetsCache
    {
        private const string SpritePath = "Sprites/";

        private readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

        public Sprite GetSpriteByName(string name)
        {
            Sprite sprite;
            if (!_sprites.TryGetValue(name, out sprite))
            {
                sprite = Resources.Load<Sprite>(SpritePath + name);
                _sprites[name] = sprite;
            }
            return sprite;
        }
    }
}
