/*
 * Four purchase actions valued 0 to 3; shop_open is the default.
 */
namespace Alsanor.RoadToGlory.Tracking
{
    public enum PurchaseAction
    {
        shop_open,
        purchase_failed,
        purchase_click,
        purchase_done
    }
}
