using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.Services.InAppPurchase;

namespace Alsanor.RoadToGlory.Economy.Payment
{
    public interface IPaymentService
    {
        List<Product> Products { get; }

        void Initialize(List<HardCurrencyProduct> tempHardCurrencyProducts);

        void InitiatePurchase(ShopPurchase shopPurchase);
    }
}
