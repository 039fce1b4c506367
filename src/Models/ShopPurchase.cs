using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Models
{
    public class ShopPurchase
    {
        public string ProductId { get; set; }

        public InsufficientFundsType InsufficientFundsType { get; set; }

        public ViewType FromView { get; set; }
    }
}
