using Alsanor.RoadToGlory.Transfer;
using strange.extensions.signal.impl;

public class DiscardPlayerBiddingItemSignal : Signal<BiddingTransferMarketPlayer>
{
}
