/*
 * One sponsor row: it keeps the category and type keys its owner sets and turns its sign and skip
 * button clicks into OnSign and OnSkip calls carrying those keys. ConfigureButtonStates shows
 * either the sign or the skip button, depending on whether this sponsor is signed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{

  public class SponsorItemView : MonoBehaviour
  {

    public delegate void SponsorClickHandler (String category, string type);

    public SponsorClickHandler OnSign;
    public SponsorClickHandler OnSkip;

    public string sponsorType { get; set; }
    public string sponsorCategory { get; set; }

    [SerializeField][Header("buttons")]
    private Button signButton;
    [SerializeField]
    private Button skipButton;

    [Header("header")]
    public TextMeshProUGUI sponsorNameLabel;
    public TextMeshProUGUI durationLabel;

    [Header("labels")]
    public TextMeshProUGUI signButtonLabel;
    public TextMeshProUGUI skipButtonLabel;
    public TextMeshProUGUI skipCostLabel;
    public TextMeshProUGUI rewardAmountLabel;
    public TextMeshProUGUI rewardExtraAmountLabel;
    public TextMeshProUGUI sponsorDescriptionLabel;

    [Header("icons")]
    public Image sponsorIcon;

    /// <summary>
    /// Sign shows only while this sponsor is unsigned and is clickable only if no sponsor in the
    /// category is signed; if another sponsor is signed, the sign button is visible but disabled.
    /// </summary>
    public void ConfigureButtonStates (bool isCategorySigned, bool isSponsorSigned)
    {
      signButton.gameObject.SetActive(!isSponsorSigned);
      signButton.interactable = !isCategorySigned;
      skipButton.gameObject.SetActive(isSponsorSigned);
    }

    private void OnSignClicked ()
    {
      if (OnSign != null)
        OnSign(sponsorCategory, sponsorType);
    }

    private void OnSkipClicked()
    {
      if (OnSkip != null)
        OnSkip(sponsorCategory, sponsorType);
    }

    // Use this for initialization
    void Start()
    {
      // Button listeners are added once here and are not removed, so a pooled row keeps them and
      // only its OnSign and OnSkip subscribers change.
      signButton.onClick.AddListener(OnSignClicked);
      skipButton.onClick.AddListener(OnSkipClicked);
    }

  }

}
