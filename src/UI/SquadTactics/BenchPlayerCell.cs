/*
 * Draggable bench cell that holds a compact player view and its container transforms.
 */
using System.Security.Policy;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
  public class BenchPlayerCell : DraggableCell
  {
    public ICompactPlayerView CompactPlayerView;

    public GameObject   NewlyAddedPlayerContainer;
    public RectTransform CompactPlayerViewContainer;
  }
}
