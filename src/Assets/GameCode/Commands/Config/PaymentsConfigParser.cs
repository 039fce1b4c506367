/*
 * Builds the hard-currency (in-app purchase) product list from the "payments" section. Hidden
 * entries are left out, the rest are sorted by their position field, and the resulting list
 * initialises the payment service.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Economy.Payment;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class PaymentsConfigParser : IConfigParser, IPaymentsConfigParser
    {
        [Inject]
        public IProductModel ProductModel { get; set; }

        [Inject]
        public IPaymentService PaymentService { get; set; }

        public void Parse(JsonData json)
        {
            var products = new List<HardCurrencyProduct>();
            foreach (var pair in json.AsDictionary)
            {
                JsonData productData = pair.Value;
                // Only entries whose "visible" flag is true become products. Invisible entries are
                // skipped before any other field is read.
                if (!productData.ParseBool("visible"))
                {
                    continue;
                }
                var product = new HardCurrencyProduct();
                InitializeProduct(product, productData);
                products.Add(product);
            }

            // The order of the JSON dictionary does not decide the product order. For example,
            // positions 3, 1 and 2 reach the payment service as 1, 2, 3.
            products = products.OrderBy(product => product.Position).ToList();
            PaymentService.Initialize(products);
        }

        private void InitializeProduct(HardCurrencyProduct product, JsonData productData)
        {
            product.Id = productData.ParseString("product_id");
            product.Position = productData.ParseInt32("position");

            // Only the first element of the "bundle" array counts toward the gain. InflatedGain
            // starts equal to the base amount.
            JsonData bundleData = productData["bundle"].AsArray.First();
            product.BaseGain = bundleData.ParseInt32("amount");
            product.InflatedGain = product.BaseGain;
            product.LocalizationKey = productData.ParseString("loca_key");
            product.SpriteKey = productData.ParseString("sprite_key");
        }

        public string JsonKey()
        {
            return "payments";
        }
    }
}
