using System;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Transfer;
using strange.extensions.signal.impl;

public class BidOnPlayerSignal : Signal<BiddingTransferMarketPlayer, Action, Action<CurrencyStatus>>
{
}
