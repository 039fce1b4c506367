using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class CustomizationKitGrid : MonoBehaviour
    {
        [SerializeField] private GridLayoutGroup _grid;

        public void AddCell(CustomizationKitGridCell cell)
        {
            cell.transform.SetParent(_grid.transform);
            cell.transform.localScale = Vector3.one;
            cell.gameObject.SetActive(true);
        }
    }
}
