using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class ProductItemView : MonoBehaviour
    {
    }
}
