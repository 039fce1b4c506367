/*
 * Empty StrangeIoC Signal subclass whose listeners take no parameters.
 */
using strange.extensions.signal.impl;

public class GetBiddingMarketPlayersSignal : Signal
{
}
