using System.Collections.Generic;
using System.Globalization;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.UI
{
    public class ProductItemCellProvider : AssetProvider<ProductItemView, IProduct>, IProductItemCellProvider
    {
        [Inject]
        public IProductModel ProductModel { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        [Inject]
        public ILocalizationHelper LocalizationHelper { get; set; }

        public EconomyType ProductType { get; set; }

        protected override List<IProduct> SourceData
        {
            get { return ProductModel.ProductsByGainType(ProductType); }
        }

        protected override string ResourcePath
        {
            get { return "Shop/ProductItem"; }
        }

        protected override void OnCreateAsset(ProductItemView asset, IProduct product)
        {
            UpdateCell(asset, product);
        }

        protected override void OnRefreshAsset(ProductItemView asset, IProduct product)
        {
            UpdateCell(asset, product);
        }

        protected override void OnReturnAsset(ProductItemView asset, IProduct product)
        {
            asset.BuyButton.onClick.RemoveAllListeners();
        }

        private void UpdateCell(ProductItemView cell, IProduct product)
        {
            cell.name = product.Id;
            cell.GainLabel.text = product.Gain + " " + LocalizationService.GetText(LocalizationHelper.GetEconomyNameKey(product.GainType));
            cell.CostLabel.text = product.CostType == EconomyType.store
                ? product.Cost.ToString("0.00", CultureInfo.InvariantCulture)
                : (int)product.Cost + " " + LocalizationService.GetText(LocalizationHelper.GetEconomyNameKey(product.CostType));
            cell.BuyButton.GetLabel().text = LocalizationService.GetText("shop_buy");
        }
    }
}
