/*
 * Holds the retry button for the offline popup, which its mediator wires up.
 */
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.View
{
  public class NoInternetView: MediatorView
  {
    public Button RetryButton;

    public void OnValidate() {}
  }
}
