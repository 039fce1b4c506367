/*
 * StrangeIoC signal carrying one ShopPurchase argument to its listeners.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Models;

public class PurchaseSuccessSignal : Signal<ShopPurchase>
{
}
