/*
 * Runs the popup that lists the sponsors of one category. On appear it reads the category from the
 * payload, takes one pooled SponsorItemView per sponsor config, wires its sign and skip callbacks
 * and fills it from the sponsor model. Sign and skip clicks dispatch signals whose success
 * callback re-runs UpdateSponsorViews, so the rows refresh in place without being rebuilt. On
 * disappear every row is unhooked and returned to the pool, so the list starts empty on the next
 * appearance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Util;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{

  public class SponsorsDetailMediator : Mediator<SponsorsDetailView>
  {
    [Inject] public ISponsorModel SponsorModel { get; set; }
    [Inject] public IAssetPool AssetPool { get; set; }
    [Inject] public IAssetsCache AssetCache { get; set; }
    [Inject] public IEconomyModel EconomyModel { get; set; }
    [Inject] public ILocalizationHelper LocalizationHelper { get; set; }
    [Inject] public IAssetNameHelper AssetNameHelper { get; set; }
    [Inject] public IPromptUtil PromptUtil { get; set; }

    [Inject] public CancelSponsorSignal CancelSponsorSignal { get; set; }
    [Inject] public SignSponsorSignal SignSponsorSignal { get; set; }

    /// <summary>
    /// Set from the payload; keeps its previous value, or null, when the payload is null.
    /// </summary>
    private string _sponsorCategory;
    /// <summary>
    /// Rows taken from the pool, held by this mediator until OnViewWillDisappear returns them.
    /// </summary>
    private List<SponsorItemView> _sponsorViews = new List<SponsorItemView>();

    public override MediatorType MediatorType { get { return MediatorType.Popup; } }
    public override void OnViewWillAppear()
    {
      base.OnViewWillAppear();

      view.closeButton.onClick.AddListener(CloseView);

      // The order matters: the category must be known before the header and rows are looked up,
      // and the rows must exist before UpdateSponsorViews fills them.
      SetSponsorType();
      SetSponsorLocalization();
      SetSponsorViews();
      UpdateSponsorViews();
    }

    public override void OnViewWillDisappear()
    {
      base.OnViewWillDisappear();

      view.closeButton.onClick.RemoveListener(CloseView);

      // Handlers are removed before a row goes back to the pool, so a reused row no longer calls
      // this mediator.
      foreach( SponsorItemView sponsorView in _sponsorViews )
      {
        sponsorView.OnSign -= OnSignClick;
        sponsorView.OnSkip -= OnSkipClick;
        AssetPool.ReturnToPool(sponsorView.gameObject);
      }

      _sponsorViews.Clear();
    }

    public override void UpdateLocalization()
    {
      view.closeButtonLabel.text = localization.GetText("button_close");
    }

    private void SetSponsorType()
    {
      // A non-null payload must be a string, or the cast throws.
      if (payload != null)
        _sponsorCategory = (String)payload;
    }

    private void SetSponsorLocalization()
    {
      view.headerLabel.text = localization.GetText(LocalizationHelper.SponsorTitleForCategory(_sponsorCategory));
    }

    private void SetSponsorViews()
    {
      List<SponsorConfig> sponsors = SponsorModel.GetSponsorsForCategory(_sponsorCategory);

      foreach( SponsorConfig sponsor in sponsors )
      {
        GameObject productGO = AssetPool.GetFromPool("Sponsors/SponsorItemView");
        SponsorItemView sponsorView = productGO.GetComponent<SponsorItemView>();

        // The row keeps only its category and type; UpdateSponsorViews looks the config up again
        // by these keys on every refresh.
        sponsorView.sponsorType = sponsor.SponsorType;
        sponsorView.sponsorCategory = sponsor.SponsorCategory;

        AddSponsorToList(productGO, sponsorView);
        ConfigureSponsorView(sponsorView);
      }
    }

    private void UpdateSponsorViews()
    {
      // A signed category disables the sign button on every row, while each sponsor's own signed
      // state decides which button shows.
      bool isCategorySigned = SponsorModel.IsCategorySigned(_sponsorCategory);

      foreach( SponsorItemView sponsorView in _sponsorViews )
      {
        SponsorConfig sponsor = SponsorModel.GetSponsorByCategoryAndType(sponsorView.sponsorCategory, sponsorView.sponsorType);
        bool isSponsorSigned = SponsorModel.IsSponsorSigned(sponsor.Hash);
        sponsorView.ConfigureButtonStates(isCategorySigned, isSponsorSigned);

        sponsorView.sponsorIcon.sprite = AssetCache.GetSpriteByName(AssetNameHelper.GetSponsorIconName(sponsorView.sponsorType));
        sponsorView.sponsorNameLabel.text = localization.GetText(LocalizationHelper.SponsorName(sponsor.Hash));
        sponsorView.rewardExtraAmountLabel.text = localization
          .GetText(LocalizationHelper.SponsorExtra(sponsor.Hash));

        // The loop leaves the last key enumerated from SigningRewards; tokens remains only when
        // that dictionary is empty.
        EconomyType rewardEconomyType = EconomyType.tokens;
        foreach( var key in sponsor.SigningRewards.Keys)
        {
          rewardEconomyType = key;
        }

        var totalDays = sponsor.ContractDuration;
        var signingReward = sponsor.SigningRewards[rewardEconomyType];
        var firstDayReward = sponsor.FirstDayRewards[rewardEconomyType];
        var dailyReward = sponsor.DailyRewards[rewardEconomyType];
        var completionReward = sponsor.CompletionRewards[rewardEconomyType];
        // The daily reward counts for totalDays-2 days; for example, duration 7, signing 10, first
        // day 5, daily 3 and completion 20 give 10+5+15+20 = 50.
        var totalReward = signingReward + firstDayReward + (dailyReward * (totalDays-2)) + completionReward;

        sponsorView.rewardAmountLabel.text = totalReward.ToString();
        sponsorView.sponsorDescriptionLabel.text = localization
          .GetText(LocalizationHelper.SponsorDescription(sponsor.Hash), signingReward, dailyReward, completionReward, totalDays);

        if (isSponsorSigned)
        {
          // Remaining days come from the category's signed record, not from this row's config.
          SignedSponsor signed = SponsorModel.GetSignedSponsorForCategory(sponsorView.sponsorCategory);
          int remainingDays = SponsorModel.DaysUntilSponsorIsUnsigned(signed);
          sponsorView.durationLabel.text = localization.GetText("sponsor_remaining_days", remainingDays);
          sponsorView.skipCostLabel.text = CalculateSkipCost(sponsor, signed).ToString();
        }
        else
        {
          sponsorView.durationLabel.text = localization.GetText("sponsor_duration_days", sponsor.ContractDuration);
        }
      }
    }

    /// <summary>
    /// The cost is a fixed part plus a daily part for each remaining day; for example, init 20,
    /// daily 5 and 3 days left give 35.
    /// </summary>
    private int CalculateSkipCost(SponsorConfig sponsor, SignedSponsor signed)
    {
      int daysLeft = SponsorModel.DaysUntilSponsorIsUnsigned(signed);
      return sponsor.TerminateCostInit + ( daysLeft * sponsor.TerminateCostDaily );
    }

    private void ConfigureSponsorView(SponsorItemView sponsorView)
    {
      sponsorView.OnSign += OnSignClick;
      sponsorView.OnSkip += OnSkipClick;
      sponsorView.skipButtonLabel.text = localization.GetText("sponsor_cancel");
      sponsorView.signButtonLabel.text = localization.GetText("sponsor_sign");
    }

    private void AddSponsorToList(GameObject productGO, SponsorItemView sponsorView)
    {
      // The scale is reset to one afterwards because reparenting with worldPositionStays true can
      // change the local scale.
      productGO.transform.SetParent(view.sponsorItemList.content, true);
      // Each new row becomes the first child, so the sibling order is the reverse of the model's
      // list.
      productGO.transform.SetAsFirstSibling();
      productGO.transform.localScale = Vector3.one;
      _sponsorViews.Add(sponsorView);
    }

    private void OnSignClick(string category, string type)
    {
      // On success the rows are refreshed, so button states and labels follow the new signed
      // state.
      SignSponsorSignal.Dispatch(new SponsorCommandVo() { Category = category, Type = type, OnSuccess = () => UpdateSponsorViews() });
    }

    private void OnSkipClick(string category, string type)
    {
      SponsorConfig sponsor = SponsorModel.GetSponsorByCategoryAndType(category, type);
      SignedSponsor signed  = SponsorModel.GetSignedSponsorForCategory(category);
      int skipCost = CalculateSkipCost(sponsor, signed);
      // The skip cost is checked against tokens; if there are too few, a token purchase prompt
      // opens instead of the cancel signal.
      if( EconomyModel.CanSpendToken(skipCost) )
      {
        SendCancelSponsor(category, type);
      }
      else
      {
        PromptUtil.ShowPurchasePrompt(EconomyType.tokens,InsufficientFundsType.sign_sponsor);
      }
    }

    private void SendCancelSponsor(string category, string type)
    {
      CancelSponsorSignal.Dispatch(new SponsorCommandVo() { Category = category, Type = type, OnSuccess = () => UpdateSponsorViews() });
    }

    public void CloseView()
    {
      // Closes this popup with an Ok close type and no result.
      ViewManager.CloseView(this, null, View.CloseType.Ok);
    }
  }

}
