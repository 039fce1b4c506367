using strange.extensions.signal.impl;

public class GetBiddingItemsSignal : Signal
{
}
