/*
 * Declares void overloads that take the target dictionary plus a PurchaseAction. One identifies
 * the purchase by a ShopPurchase and the other by an OpenShopPayload.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface IPurchaseParameterAdder
    {
        void AddParameters(Dictionary<string, object> data, ShopPurchase shopPurchase, PurchaseAction action);

        void AddParameters(Dictionary<string, object> data, OpenShopPayload openShopPayload, PurchaseAction action);
    }
}
