using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Economy.Payment
{
    public interface IShopPurchaseFactory
    {
        ShopPurchase Create(string productId);

        ShopPurchase Create(string productId, InsufficientFundsType insufficientFundsType, ViewType fromView);
    }
}
