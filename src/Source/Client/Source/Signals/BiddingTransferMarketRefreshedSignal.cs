/*
 * Plain StrangeIoC Signal subtype; dispatching passes no values to listeners.
 */
using strange.extensions.signal.impl;

public class BiddingTransferMarketRefreshedSignal : Signal
{
}
