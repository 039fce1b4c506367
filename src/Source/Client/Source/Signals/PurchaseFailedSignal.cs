/*
 * StrangeIoC signal whose listeners receive the ShopPurchase being dispatched.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Models;

public class PurchaseFailedSignal : Signal<ShopPurchase>
{
}
