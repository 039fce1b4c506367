/*
 * Drives a grid of cell images that marks key positions. Cells are found by name: a child named by
 * the row number holds children named by column number. Each cell fades to or from a green glow
 * with DOTween over 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Profiling;
using DG.Tweening;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.UI
{
    public class TacticGlowView : MonoBehaviour
    {
        public static Color GLOW_COLOR = new Color(82f / 255f, 1, 0, 200f / 255f);
        public static Color CLEAR_COLOR = new Color(0, 0, 0, 0);

        /// <summary>
        /// Transform.Find returns null for a missing name, so a row or column without a matching
        /// child throws here.
        /// </summary>
        public GameObject GetCell(int row, int column)
        {
            Transform rowContainer = gameObject.transform;
            GameObject rowRoot = rowContainer.Find(row.ToString()).gameObject;
            GameObject cell = rowRoot.transform.Find(column.ToString()).gameObject;
            return cell;
        }

        public void MakeGlow(int row, int column)
        {
            GameObject cell = GetCell(row, column);
            Image i = cell.GetComponent<Image>();
            // The colour takes the glow RGB but keeps its current alpha, so only alpha animates.
            i.color = new Color(GLOW_COLOR.r, GLOW_COLOR.g, GLOW_COLOR.b, i.color.a);
            i.DOFade(GLOW_COLOR.a, .2f);
        }

        public void RemoveGlow(int row, int column)
        {
            GameObject cell = GetCell(row, column);
            Image i = cell.GetComponent<Image>();
            // Also sets the glow RGB, so the cell stays green while it fades to clear.
            i.color = new Color(GLOW_COLOR.r, GLOW_COLOR.g, GLOW_COLOR.b, i.color.a);
            i.DOFade(0, .2f);
        }
    }
}
