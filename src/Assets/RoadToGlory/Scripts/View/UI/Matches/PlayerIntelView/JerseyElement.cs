using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class JerseyElement : AbstractTeamPlayerDisplayElement
    {
        [SerializeField]
        private Image jerseyImage;

        public override TeamPlayerElementType Type
        {
            get { return TeamPlayerElementType.jersey; }
        }

        public void Setup(Sprite jersey)
        {
            jerseyImage.sprite = jersey;
        }
    }
}
