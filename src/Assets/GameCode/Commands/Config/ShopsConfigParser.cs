/*
 * Builds the soft-currency shop products from the "shops" section and adds them all to the product
 * model in one call. Each entry's key becomes the product id.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Economy.Payment;
using Assets.Sources.Util;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class ShopsConfigParser : IConfigParser, IShopsConfigParser
    {
      
        [Inject]
        public IProductModel ProductModel { get; set; }

        [Inject]
        public IInflationCalculator InflationCalculator { get; set; }

        public void Parse(JsonData json)
        {
            var products = new List<IProduct>();
            foreach (var pair in json.AsDictionary)
            {
                JsonData productData = pair.Value;
                var costType = productData.ParseEnum<EconomyType>("cost_type");
                // Entries that cost the store currency are skipped here. Only soft-currency
                // products reach the product model.
                if (costType == EconomyType.store) // Store contains only IAP products
                {
                    continue;
                }
                var product = new SoftCurrencyProduct
                {
                    Id = pair.Key,
                    CostType = costType
                };
                InitializeProduct(product, productData);
                products.Add(product);
            }

            ProductModel.AddProducts(products.ToArray());
        }

        /// <summary>
        /// The inflated cost and gain start equal to their base values. Cost is read as a float and
        /// gain as an integer.
        /// </summary>
        private void InitializeProduct(SoftCurrencyProduct product, JsonData productData)
        {
            product.BaseCost = (float) productData.ParseDouble("cost_amount");
            product.InflatedCost = product.BaseCost;

            product.BaseGain = productData.ParseInt32("gain_amount");
            product.InflatedGain = product.BaseGain;
            product.GainType = productData.ParseEnum<EconomyType>("gain_type");
            product.LocalizationKey = productData.ParseString("loca_key");
            product.SpriteKey = productData.ParseString("sprite_key");
        }
      
        public string JsonKey()
        {
            return "shops";
        }
    }
}
