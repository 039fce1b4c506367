/*
 * Table cell for one sponsor category that calls OnClickCategory with its categoryID when clicked.
 * It holds separate signed and unsigned groups of labels, plus an icon, for its owner to fill.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Alsanor.RoadToGlory.UI {

  public class SponsorCategoryView : TableViewCell, IPointerClickHandler {

    public delegate void ClickCategoryHandler (string ID);
    public ClickCategoryHandler OnClickCategory;

    public string categoryID { get; set; }

    [Header("labels")]
    public TextMeshProUGUI categoryLabel;
    public TextMeshProUGUI subheader;
    [Header("signed")]
    public RectTransform   signedTransform;
    public TextMeshProUGUI remainingLabel;
    public TextMeshProUGUI descriptionLabel;
    public Image sponsorIcon;
    [Header("unsigned")]
    public RectTransform   unsignedTransform;
    public TextMeshProUGUI unsignedLabel;

    public void OnPointerClick (PointerEventData eventData) {
      // A click with no subscriber is ignored.
      if (OnClickCategory != null)
        OnClickCategory(categoryID);
    }

    /// <summary>
    /// Turns on the base TableViewCell animation for this cell.
    /// </summary>
    protected override bool DoAnimate { get { return true; } }

  }

}
