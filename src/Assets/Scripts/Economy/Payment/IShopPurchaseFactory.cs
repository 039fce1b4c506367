using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Economy.Payment
{
    public interface IShopPurchaseFactory
    {
        ShopPurchase Create(string productId);
    }
}
