/*
 * StrangeIoC signal passing one Action callback to its listeners.
 */
using System;
using strange.extensions.signal.impl;

public class GetAuctionEventsSignal : Signal<Action>
{
}
