using System.Collections.Generic;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Teams;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class PlayerPositionRenderer : IPlayerPositionRenderer
    {
        private const string PlayerPositionPath = "Shared/PlayerPosition";

        [Inject]
        public IAssetPool AssetPool { get; set; }

        public void RenderPlayerPositionsList(Transform parent, List<PlayerTypes> playerTypes)
        {
            var oldPositions = new List<GameObject>();
            foreach (var position in parent.GetComponentsInChildren<PlayerPosition>())
            {
                oldPositions.Add(position.gameObject);
            }
            oldPositions.ForEach(AssetPool.ReturnToPool);

            foreach (var playerType in playerTypes)
            {
                var position = AssetPool.GetFromPool<PlayerPosition>(PlayerPositionPath);
                position.transform.SetParent(parent);
                position.transform.localScale = Vector3.one;
                position.Setup(playerType, true);
            }
        }
    }
}
