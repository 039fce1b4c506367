using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class MarkingElement : AbstractTeamPlayerDisplayElement
    {
        [SerializeField]
        private GameObject markedIndicator;

        public override TeamPlayerElementType Type
        {
            get { return TeamPlayerElementType.marking; }
        }

        public void SetMarked(bool isMarked)
        {
            markedIndicator.SetActive(isMarked);
        }
    }
}
