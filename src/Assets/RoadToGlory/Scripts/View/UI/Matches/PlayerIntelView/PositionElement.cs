/*
 * Shows a player's position through a PlayerPosition widget, either from the player's type or as a
 * red "!" when SetupWrongPosition is called.
 */
using UnityEngine;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.UI
{
    public class PositionElement : AbstractTeamPlayerDisplayElement
    {
        [SerializeField]
        private PlayerPosition _playerPosition;

        public override TeamPlayerElementType Type
        {
            get
            {
                return TeamPlayerElementType.position;
            }
        }

        public void Setup(PlayerTypes position)
        {
            _playerPosition.Setup(position, true);
        }

        public void SetupWrongPosition()
        {
            // Bypasses the type lookup and sets the widget's text and colour directly.
            _playerPosition.SetupManually("!", Color.red);
        }
    }
}
