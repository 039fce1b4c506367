using System;
using Alsanor.RoadToGlory.Transfer;
using strange.extensions.signal.impl;

public class ClaimPlayerSignal : Signal<BiddingTransferMarketPlayer, Action, Action<Exception>>
{
}
