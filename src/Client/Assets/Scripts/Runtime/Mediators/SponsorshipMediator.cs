/*
 * Fills the sponsorship screen with one pooled category view per sponsor category from the sponsor
 * model. Each view shows whether a sponsor is signed and, if so, its remaining days, icon and
 * reward terms. Views are built on every appear and returned to the pool on every disappear, with
 * _categoryViews holding the ones currently shown. Clicking a category opens the sponsor detail
 * view, whose callback rebuilds the list.
 */
namespace Alsanor.RoadToGlory.Mediators
{
	using View;
	using Economy;
	using Localization;
	using UnityEngine;
	using Assets;
	using RoadToGlory.Assets;
	using RoadToGlory.Models;
	using UI;
	using System.Collections.Generic;

	/// <summary>
	/// Mediator for the SponsorshipView, responsible for displaying the different sponsors.
	/// </summary>
	public class SponsorshipMediator : Strange.Mediators.Mediator<SponsorshipView>
	{
		[Inject]
		public ISponsorModel SponsorModel { get; set; }

		[Inject]
		public IAssetPool AssetPool { get; set; }

		[Inject]
		public IAssetsCache AssetCache { get; set; }

		[Inject]
		public ILocalizationHelper LocalizationHelper { get; set; }

		[Inject]
		public IAssetNameHelper AssetNameHelper { get; set; }

		/// <summary>
		/// Holds the views taken from the pool during the current appear. RemoveSponsorCategories
		/// unsubscribes each one, returns it and then empties this list.
		/// </summary>
		readonly List<SponsorCategoryView> _categoryViews = new List<SponsorCategoryView>();

		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();

			InitSponsorCategories();
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();

			RemoveSponsorCategories();
		}

		private void InitSponsorCategories()
		{
			var categories = SponsorModel.GetCategories();

			foreach (string category in categories)
			{
				var categoryGameObject = AssetPool.GetFromPool("Sponsors/SponsorCategoryView");
				var categoryView = categoryGameObject.GetComponent<SponsorCategoryView>();

				ConfigureView(category, categoryView);
				categoryView.OnClickCategory += OnClickCategory;

				_categoryViews.Add(categoryView);
				AddCategoryToList(categoryGameObject);
			}
		}

		public void ConfigureView(string category, SponsorCategoryView categoryView)
		{
			categoryView.categoryLabel.text = category;
			categoryView.categoryID = category;

			bool isSigned = SponsorModel.IsCategorySigned(category);
			categoryView.signedTransform.gameObject.SetActive(isSigned);
			categoryView.unsignedTransform.gameObject.SetActive(!isSigned);

			categoryView.categoryLabel.text = localization.GetText(LocalizationHelper.SponsorTitleForCategory(category));
			categoryView.subheader.text = localization.GetText(LocalizationHelper.SponsorDescriptionForCategory(category));

			if (isSigned)
			{
				var signedSponsor = SponsorModel.GetSignedSponsorForCategory(category);
				var days = SponsorModel.DaysUntilSponsorIsUnsigned(signedSponsor);
				categoryView.remainingLabel.text = localization.GetText("sponsor_remaining_days", days);
				categoryView.sponsorIcon.sprite = AssetCache.GetSpriteByName(AssetNameHelper.GetSponsorIconName(signedSponsor.SponsorType));

				var sponsor = SponsorModel.GetSponsorByCategoryAndType(category, signedSponsor.SponsorType);
				// Reward amounts are read for a single economy type. The loop ends on the last key
				// of SigningRewards, or leaves tokens when there are none, and that same key is
				// then looked up in the other reward dictionaries.
				var economyType = EconomyType.tokens;
				foreach (var et in sponsor.SigningRewards.Keys)
				{
					economyType = et;
				}
				var contractDuration = sponsor.ContractDuration;
				var signingReward = sponsor.SigningRewards[economyType];
				var firstDayReward = sponsor.FirstDayRewards[economyType];
				var dailyReward = sponsor.DailyRewards[economyType];
				var completionReward = sponsor.CompletionRewards[economyType];
				// The description text takes the signing, daily and completion rewards and the
				// contract duration as format arguments, in that order.
				categoryView.descriptionLabel.text = localization.GetText(LocalizationHelper.SponsorDescription(sponsor.Hash), signingReward, dailyReward, completionReward, contractDuration);
			}
			else
			{
				categoryView.unsignedLabel.text = localization.GetText("sponsor_not_signed");
			}
		}

		private void AddCategoryToList(GameObject category)
		{
			// Keeps the world position while parenting into the scroll content, then sets local
			// scale back to one so the parent's scale does not shrink or grow the entry.
			category.transform.SetParent(view.SponsorCategoryList.content, true);
			category.transform.localScale = Vector3.one;
		}

		private void OnClickCategory(string ID)
		{
			// On return from the detail view, a disappear/appear pair tears down and rebuilds
			// every category view, so signed state reflects any change made there.
			ViewManager.OpenView(Alsanor.RoadToGlory.View.ViewType.sponsor_detail_view, (object)ID, (object callback) => {
				OnViewWillDisappear();
				OnViewWillAppear();
			});
		}

		private void RemoveSponsorCategories()
		{
			foreach (SponsorCategoryView categoryView in _categoryViews)
			{
				// Unsubscribing before returning the view keeps a reused pooled view from calling
				// this mediator again. The list is cleared afterwards so a later disappear cannot
				// return the same views twice.
				categoryView.OnClickCategory -= OnClickCategory;

				AssetPool.ReturnToPool(categoryView.gameObject);
			}
			_categoryViews.Clear();
		}



	}
}
