/*
 * Exposes apply and discard buttons and a save-changes label as fields for a mediator to wire up.
 */
using Alsanor.RoadToGlory.Mediators;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    public class SaveFormationChangesView : MediatorView
    {
        public Button applyChangesButton;
        public Button discardChangesButton;
        public TextMeshProUGUI saveChangesLAbel;
    }
}
