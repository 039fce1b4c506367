/*
 * Holds the bench panel's scene references: scroll list, drag area, close button and transition
 * proxy.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.UI.SquadTactics
{
  public class BenchView : MonoBehaviour
  {
    public ScrollRect BenchScrollList;
    public Transform  DragArea;
    public Button     CloseButton;
    public TransitionProxy TransitionProxy;
  }
}
