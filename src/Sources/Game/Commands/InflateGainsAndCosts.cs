/*
 * Walks every product in the product model and writes inflation-adjusted values back onto it.
 * Hard-currency products get an inflated gain, soft-currency products get an inflated cost and
 * gain, and all other products are left unchanged. The calculator does the arithmetic; this
 * command only stores its results.
 */
using strange.extensions.command.impl;
using Assets.Sources.Util;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Economy.Payment;

namespace Alsanor.RoadToGlory.Commands
{
    public class InflateGainsAndCosts : Command
    {
        [Inject]
        public IInflationCalculator InflationCalculator { get; set; }

        [Inject]
        public IProductModel ProductModel { get; set; }

        public override void Execute()
        {
            foreach (var product in ProductModel.Products)
            {
                // GetType() equality matches the exact class only, so a subclass of either product
                // type is skipped. The exact match also means the as-cast that follows cannot
                // yield null.
                if (product.GetType() == typeof(HardCurrencyProduct))
                {
                    var productObjectRef = product as HardCurrencyProduct;
                    productObjectRef.InflatedGain = InflationCalculator.GetInflatedGainForProduct(productObjectRef);
                }

                if (product.GetType() == typeof(SoftCurrencyProduct))
                {
                    var productObjectRef = product as SoftCurrencyProduct;
                    productObjectRef.InflatedCost = InflationCalculator.GetInflatedCostForProduct(productObjectRef);
                    productObjectRef.InflatedGain = InflationCalculator.GetInflatedGainForProduct(productObjectRef);
                }
            }
        }
    }
}
