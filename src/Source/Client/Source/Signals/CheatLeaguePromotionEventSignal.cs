/*
 * StrangeIoC signal whose listeners receive one bool argument per dispatch.
 */
using strange.extensions.signal.impl;

public class CheatLeaguePromotionEventSignal : Signal<bool>
{
}
