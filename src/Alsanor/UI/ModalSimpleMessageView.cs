using Alsanor.RoadToGlory.Mediators;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    /// <summary>
    /// MediatorView for ModalSimpleMessageView
    /// </summary>
    public class ModalSimpleMessageView : MediatorView
    {
        #region Properties and Fields

        /// <summary>
        /// TextLabel for the dialog's message
        /// </summary>
        public TextMeshProUGUI message;

        #endregion Properties and Fields
    }
}
