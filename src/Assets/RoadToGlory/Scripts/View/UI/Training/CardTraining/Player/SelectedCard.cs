using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class SelectedCard : MonoBehaviour
    {
        public TrainingCard Card;
        public Button RemoveButton;
    }
}
