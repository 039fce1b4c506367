using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class CenterStatusNotificationElement : AbstractTeamPlayerDisplayElement
    {
        [SerializeField]
        private Image statusIcon;

        public override TeamPlayerElementType Type
        {
            get { return TeamPlayerElementType.centerStatus; }
        }

        public void Setup(Sprite status)
        {
            statusIcon.sprite = status;
        }
    }
}
