/*
 * Timeline cell that shows whistle text with a connecting line, hiding the line on the first cell.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.View
{
    public class MatchTimelineWhistleCell : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI textLabel;

        [SerializeField]
        private GameObject line;

        #region Unity Lifecycle

        public void OnValidate()
        { }

        #endregion Unity Lifecycle

        /// <summary>
        /// Sets up the elements
        /// </summary>
        public void Setup(string text, bool isFirst)
        {
            this.textLabel.text = text;
            // The line shows only when isFirst is false; e.g. Setup("text", true) hides it and
            // Setup("text", false) shows it.
            this.line.SetActive(isFirst != true);
        }
    }
}
