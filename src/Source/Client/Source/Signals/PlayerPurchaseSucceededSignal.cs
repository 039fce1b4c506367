/*
 * StrangeIoC signal passing one TransferMarketPlayer to each listener.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Transfer;

public class PlayerPurchaseSucceededSignal : Signal<TransferMarketPlayer>
{
}
