using System.Collections.Generic;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.View;
using Assets.Sources.Util;

namespace Alsanor.RoadToGlory.UI
{
	public class RewardSeparatorData
	{
		public string RoundKey;
		public RewardsVO Rewards;
	}

	public class CupTableSeparatorProvider : AssetProvider<CupTableSeparator, RewardSeparatorData>, ICupTableSeparatorProvider
	{
		private readonly List<RewardSeparatorData> _separatorInfos = new List<RewardSeparatorData>();

		[Inject] public IRewardsModel RewardsModel { get; set; }
		[Inject] public ICupLocalizationHelper CupLocalizationHelper { get; set; }
		[Inject] public ILocalizationService LocalizationService { get; set; }
		[Inject] public ICupsModel CupsModel { get; set; }
		[Inject] public IInflationCalculator InflationCalculator { get; set; }

		protected override List<RewardSeparatorData> SourceData
		{
			get { return _separatorInfos; }
		}

		protected override void OnInitializeData()
		{
			foreach (var roundRewards in RewardsModel.CupRoundRewards)
			{
				var inflatedRewards = InflationCalculator.GetInflatedRewards(roundRewards.Value);
				var separatorData = new RewardSeparatorData
				{
					RoundKey = CupLocalizationHelper.GetKeyForCupRound(roundRewards.Key),
					Rewards = inflatedRewards
				};
				_separatorInfos.Add(separatorData);
			}
		}

		protected override string ResourcePath
		{
			get { return "Competitions/Cups/CupTableSeparator"; }
		}

		protected override void OnCreateAsset(CupTableSeparator asset, RewardSeparatorData data)
		{
			UpdateWithData(asset, data);
		}

		protected override void OnRefreshAsset(CupTableSeparator asset, RewardSeparatorData data)
		{
			UpdateWithData(asset, data);
		}

		protected override void OnReturnAsset(CupTableSeparator asset, RewardSeparatorData data)
		{
		}
		
		private void UpdateWithData(CupTableSeparator asset, RewardSeparatorData data)
		{
			var separatorTitle = LocalizationService.GetText(data.RoundKey + "_day") + " " + LocalizationService.GetText(data.RoundKey);
			var separatorDescription = LocalizationService.GetText("cup_separator_rewards");
			asset.UpdateSeparator(separatorTitle, separatorDescription, data.Rewards);
		}
	}
}
