/*
 * Holds the Inspector-assigned UI references for a sponsor detail screen: header text and icon, a
 * scrolling sponsor list, and a close button.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
  public class SponsorsDetailView : MediatorView
  {

    [Header("Top Bar")]
    public TextMeshProUGUI headerLabel;
    public Image           sponsorTypeIcon;

    [Header("Sponsors")]
    public ScrollRect sponsorItemList;

    [Header("Buttons")]
    public TextMeshProUGUI closeButtonLabel;
    public Button          closeButton;

  }
}
