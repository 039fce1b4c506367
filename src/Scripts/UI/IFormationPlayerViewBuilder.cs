using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public interface IFormationPlayerViewBuilder
    {
        IFormationPlayerViewBuilder BuildForTacticsSelect(TeamPlayerData player, out ICompactPlayerView playerView);

        IFormationPlayerViewBuilder BuildForSquadAndTactics(TeamPlayerData player, out ICompactPlayerView playerView);

        IFormationPlayerViewBuilder BuildForSquadAndTacticsBench(TeamPlayerData player, out ICompactPlayerView playerView);

        IFormationPlayerViewBuilder BuildForTempoSetup(TeamPlayerData player, out ICompactPlayerView playerView);

        IFormationPlayerViewBuilder BuildForTacklingStyleSetup(TeamPlayerData player, MatchTacklingStyle tacklingStyle, out ICompactPlayerView playerView);

        IFormationPlayerViewBuilder BuildForMarkingOthers(float playerLevel, int jerseyId, out ICompactPlayerView playerView);

        IFormationPlayerViewBuilder BuildSimple(float rating, int jerseyId, out ICompactPlayerView playerView);

        IFormationPlayerViewBuilder GetPlayerFieldPosition(GridPoint point, bool opponentMode, RectTransform parentField, out Vector3 playerFieldPos);

        IFormationPlayerViewBuilder ResizeAndAttachPlayerToField(ICompactPlayerView playerView, RectTransform fieldRect, Vector3 position);

        IFormationPlayerViewBuilder ResizeAndAttachPlayerToFieldContainer(ICompactPlayerView playerView, RectTransform fieldRect, RectTransform containerRect, Vector3 pos);

        IFormationPlayerViewBuilder ResizeAndAttachPlayerToContainer(ICompactPlayerView playerView, RectTransform containerRect);

        void Release(ICompactPlayerView baseCompactPlayerView);

        void ReleaseAll();
    }
}
