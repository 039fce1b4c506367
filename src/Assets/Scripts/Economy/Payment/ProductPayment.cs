/*
 * Bundles one store purchase: the store product, its transaction and the game's ShopPurchase. It
 * also carries a flag the validator's tick reads to skip resending.
 */
using Alsanor.Services.InAppPurchase;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.Economy.Payment
{
    public class ProductPayment
    {
        public Product SDKProduct;
        public Transaction Transaction;
        public ShopPurchase ShopPurchase;

        public bool BeingProcessed;

        /// <summary>
        /// ToString and TrackingData dereference SDKProduct and Transaction, so both must be set
        /// first.
        /// </summary>
        public override string ToString()
        {
            return string.Format("productId: {0}, storeId: {1}, being processed: {2}, tracking data: {3}",
                SDKProduct.productId,
                Transaction.storeId, 
                BeingProcessed,
                TrackingData);
        }
     
        public string TrackingData {
            get {
                return Transaction.trackingData.ToReadableString();
            }
        }
    }
}
