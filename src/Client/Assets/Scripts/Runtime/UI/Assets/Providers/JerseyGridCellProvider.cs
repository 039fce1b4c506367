namespace Alsanor.RoadToGlory.UI
{
	using Localization;
	using RoadToGlory.Assets;
	using RoadToGlory.Models;
	using RoadToGlory.User;

	/// <summary>
	/// The JerseyGridCellProvider is an {@link AssetProvider} for {@link JerseyGridCell}s used by the
	/// {@link CustomizationKitGrid}.
	/// </summary>
	public class JerseyGridCellProvider : AssetProvider<JerseyGridCell, JerseyData>, IJerseyGridCellProvider
	{
		[Inject]
		public IJerseyModel JerseyModel { get; set; }

		[Inject]
		public IAssetsCache AssetsCache { get; set; }

		[Inject]
		public IUserCustomizationData UserCustomizationData { get; set; }

		[Inject]
		public ILocalizationService LocalizationService { get; set; }

		/// <inheritdoc cref="AssetProvider{TAsset,TAssetData}.SourceData"/>
		protected override System.Collections.Generic.List<JerseyData> SourceData
		{
			get
			{
				return JerseyModel.JerseysData;
			}
		}

		/// <inheritdoc cref="AssetProvider{TAsset,TAssetData}.ResourcePath"/>
		protected override string ResourcePath
		{
			get
			{
				return "ClubManagement/JerseyGridCell";
			}
		}

		/// <inheritdoc cref="AssetProvider{TAsset,TAssetData}.OnCreateAsset"/>
		protected override void OnCreateAsset(JerseyGridCell asset, JerseyData data)
		{
			UpdateCellWithData(asset, data);
		}

		/// <inheritdoc cref="AssetProvider{TAsset,TAssetData}.OnRefreshAsset"/>
		protected override void OnRefreshAsset(JerseyGridCell asset, JerseyData data)
		{
			UpdateCellWithData(asset, data);
		}

		/// <inheritdoc cref="AssetProvider{TAsset,TAssetData}.OnReturnAsset"/>
		protected override void OnReturnAsset(JerseyGridCell asset, JerseyData data)
		{
			asset.RemoveListeners();
		}

		/// <summary>
		/// Updates the cell with data from an {@link JerseyData}. This includes id, header, image and selection indicator.
		/// </summary>
		/// <param name="cell">Cell.</param>
		/// <param name="data">Data.</param>
		private void UpdateCellWithData(JerseyGridCell cell, JerseyData data)
		{
			cell.Id = data.Id;
			cell.HeaderLabel.text = data.Name;

			cell.JerseyImage.sprite = AssetsCache.GetSpriteByName(data.SpriteName);

			var isHomeJersey = UserCustomizationData.HomeJerseyId == cell.Id;
			var isAwayJersey = UserCustomizationData.AwayJerseyId == cell.Id;

			cell.EnablePickedHighlight(isHomeJersey || isAwayJersey);

			if (isHomeJersey)
			{
				cell.HeaderLabel.text = LocalizationService.GetText("customization_select_home_jersey");
			}
			else if (isAwayJersey)
			{
				cell.HeaderLabel.text = LocalizationService.GetText("customization_select_away_jersey");
			}
			else
			{
				cell.HeaderLabel.text = data.Name;
			}

		}
	}
}
