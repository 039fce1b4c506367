using UnityEngine;

namespace Alsanor.RoadToGlory.UI.Simulation
{
    public class KeyMoments : MonoBehaviour
    {
        public void Clear()
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }
    }
}
