/*
 * StrangeIoC signal carrying a BiddingTransferMarketPlayer and an Action callback.
 */
using System;
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Transfer;

public class LostBiddingSignal : Signal<BiddingTransferMarketPlayer, Action>
{
}
