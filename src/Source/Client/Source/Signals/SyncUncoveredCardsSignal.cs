/*
 * StrangeIoC signal with no type parameters and no members.
 */
using strange.extensions.signal.impl;

public class SyncUncoveredCardsSignal : Signal
{
}
