/*
 * Holds fixed payment data: a list of stub store products with display prices, which
 * PaymentService hands to the editor's stub store configuration, and a per-environment choice of
 * the Google Play public key used in the Android store configuration.
 */
using Alsanor.RoadToGlory.Util;
using Alsanor.Services.InAppPurchase;
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Economy.Payment
{
    public class PaymentConstants
    {
        public static readonly List<Product> MockProducts = new List<Product>()
        {
            new Product()
            {
                productId = "net.obralix.roadtoglory.1",
                priceText = "0.99€"
            },
            new Product()
            {
                productId = "net.obralix.roadtoglory.2",
                priceText = "$4.99"
            },
            new Product()
            {
                productId = "net.obralix.roadtoglory.4",
                priceText = "₱24.99"
            },
            new Product()
            {
                productId = "net.obralix.roadtoglory.6",
                priceText = "$99.99"
            }
        };

        public static string GetPublicKey()
        {
            // The choice follows the static environment type. Dev gives the same result as any
            // environment type not listed.
            switch(BaconEnvironment.EnvironmentType)
            {
                case EnvironmentType.Dev:
                    return string.Empty;
                case EnvironmentType.Staging:
                    return "YOUR_STAGING_GOOGLE_PLAY_PUBLIC_KEY";
                case EnvironmentType.Production:
                    return "YOUR_PRODUCTION_GOOGLE_PLAY_PUBLIC_KEY";
                default:
                    return string.Empty;
            }
        }
    }
}
