/*
 * StrangeIoC signal passing one int value to its listeners.
 */
using strange.extensions.signal.impl;

public class TransferMarketTabChangeSignal : Signal<int>
{
}
