/*
 * Holds the header label, content label and retry button that FatalErrorMediator fills with text
 * and wires to the application restart.
 */
using Alsanor.RoadToGlory.Mediators;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.View
{
    public class FatalErrorView : MediatorView
    {
        #region Unity Lifecycle

        public void OnValidate()
        { }

        #endregion Unity Lifecycle

        public TextMeshProUGUI HeaderLabel;
        public TextMeshProUGUI ContentLabel;
        public Button Retrybutton;
    }
}
