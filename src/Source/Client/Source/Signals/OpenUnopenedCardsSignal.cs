/*
 * StrangeIoC signal declaring no payload types and no members.
 */
using strange.extensions.signal.impl;

public class OpenUnopenedCardsSignal : Signal
{
}
