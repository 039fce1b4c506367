using System;
using Alsanor.RoadToGlory.Models;
using strange.extensions.signal.impl;

public class PurchaseProductSignal : Signal<ShopPurchase, Action>
{
}
