using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class SelectedCard : MonoBehaviour
    {
    }
}
