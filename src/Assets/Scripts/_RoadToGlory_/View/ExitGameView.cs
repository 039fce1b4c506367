/*
 * Holds the quit and cancel button references that the exit popup's mediator wires up.
 */
using Alsanor.RoadToGlory.Mediators;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.View
{
    public class ExitGameView : MediatorView
    {
        public Button QuitButton;
        public Button CancelButton;

        public void OnValidate()
        {
        }
    }
}
