using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public abstract class AbstractTeamPlayerDisplayElement : MonoBehaviour
    {
        public abstract TeamPlayerElementType Type { get; }

        public virtual void Render()
        {
        }

        public virtual void RenderWithAnimation()
        {
            Render();
        }
    }
}
