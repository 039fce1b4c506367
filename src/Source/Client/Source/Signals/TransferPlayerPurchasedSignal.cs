/*
 * Empty StrangeIoC signal; listeners are called with no values.
 */
using strange.extensions.signal.impl;

public class TransferPlayerPurchasedSignal : Signal
{
}
