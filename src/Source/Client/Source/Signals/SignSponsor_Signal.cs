/*
 * StrangeIoC signal delivering one SponsorCommandVo to each listener.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Commands;

public class SignSponsorSignal : Signal<SponsorCommandVo>
{
}
