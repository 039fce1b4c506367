using UnityEngine;

namespace Alsanor.RoadToGlory.Assets
{
    public interface IAssetsCache
    {
        Sprite GetSpriteByName(string name);
    }
}
