namespace Alsanor.RoadToGlory.UI
{
	using RoadToGlory.Assets;
	using RoadToGlory.Models;
	using RoadToGlory.User;

	/// <summary>
	/// The EmblemGridCellProvider is an {@link AssetProvider} for {@link EmblemGridCell}s used by the
	/// {@link CustomizationKitGrid}.
	/// </summary>
	public class EmblemGridCellProvider : AssetProvider<EmblemGridCell, EmblemData>, IEmblemGridCellProvider
	{
		[Inject]
		public IAssetsCache AssetsCache { get; set; }

		[Inject]
		public IUserCustomizationData UserCustomizationData { get; set; }

		[Inject]
		public IEmblemDataModel EmblemDataModel { get; set; }

		/// <inheritdoc cref="AssetProvider{TAsset,TAssetData}.SourceData"/>
		protected override System.Collections.Generic.List<EmblemData> SourceData
		{
			get
			{
				return EmblemDataModel.EmblemsData;
			}
		}

		/// <inheritdoc cref="AssetProvider{TAsset,TAssetData}.ResourcePath"/>
		protected override string ResourcePath
		{
			get
			{
				return "ClubManagement/EmblemGridCell";
			}
		}

		/// <inheritdoc cref="AssetProvider{TAsset,TAssetData}.OnCreateAsset"/>
		protected override void OnCreateAsset(EmblemGridCell asset, EmblemData data)
		{
			UpdateCellWithData(asset, data);
		}

		/// <inheritdoc cref="AssetProvider{TAsset,TAssetData}.OnRefreshAsset"/>
		protected override void OnRefreshAsset(EmblemGridCell asset, EmblemData data)
		{
			UpdateCellWithData(asset, data);
		}

		/// <inheritdoc cref="AssetProvider{TAsset,TAssetData}.OnReturnAsset"/>
		protected override void OnReturnAsset(EmblemGridCell asset, EmblemData data)
		{
			asset.RemoveListeners();
		}

		/// <summary>
		/// Updates the cell with data from an {@link EmblemData}. This includes id, header, emblem and selection indicator.
		/// </summary>
		/// <param name="cell">Cell.</param>
		/// <param name="data">Data.</param>
		private void UpdateCellWithData(EmblemGridCell cell, EmblemData data)
		{
			cell.Id = data.Id;
			cell.HeaderLabel.text = data.Name;

			cell.EmblemImage.sprite = AssetsCache.GetSpriteByName(data.SpriteName);

			var isCurrentEmblem = UserCustomizationData.EmblemId == data.Id;
			cell.EnablePickedHighlight(isCurrentEmblem);
		}
	}
}
