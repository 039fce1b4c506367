/*
 * Builds ShopPurchase objects from a product id. One overload also takes the insufficient-funds
 * type and the view the purchase came from. Both overloads always return a new object.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Economy.Payment
{
    public class ShopPurchaseFactory : IShopPurchaseFactory
    {
        [Inject]
        public IProductModel ProductModel { get; set; }

        [Inject]
        public IBaconLogger BaconLogger { get; set; }

        public ShopPurchase Create(string productId,
                                   InsufficientFundsType insufficientFundsType,
                                   ViewType fromView)
        {

            return new ShopPurchase()
            {
                ProductId = productId,
                InsufficientFundsType = insufficientFundsType,
                FromView = fromView
            };
        }

        /// <summary>
        /// Used for store purchases not started in-game. InsufficientFundsType and FromView keep
        /// their default values.
        /// </summary>
        public ShopPurchase Create(string productId)
        {
           return new ShopPurchase()
           {
                ProductId = productId
           };
        }
    }
}
