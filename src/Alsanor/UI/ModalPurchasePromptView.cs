using Alsanor.RoadToGlory.Mediators;
using TMPro;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    /// <summary>
    /// MediatorView for ModalPurchasePromptView
    /// </summary>
    public class ModalPurchasePromptView : MediatorView
    {
        #region Properties and Fields

        /// <summary>
        /// The label displaying the title
        /// </summary>
        public TextMeshProUGUI title;
        /// <summary>
        /// The label displaying the description
        /// </summary>
        public TextMeshProUGUI description;
        /// <summary>
        /// The close button text
        /// </summary>
        public TextMeshProUGUI closeText;
        /// <summary>
        /// The buy button text
        /// </summary>
        public TextMeshProUGUI buyText;
        /// <summary>
        /// The currency icon
        /// </summary>
        public Image currency;
        /// <summary>
        /// The confirm button
        /// </summary>
        public Button confirmButton;
        /// <summary>
        /// The cancel button
        /// </summary>
        public Button cancelButton;

        #endregion Properties and Fields
    }
}
