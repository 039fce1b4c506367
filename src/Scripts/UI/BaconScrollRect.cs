using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class BaconScrollRect : ScrollRect
    {
    }
}
