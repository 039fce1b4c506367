/*
 * StrangeIoC signal delivering a TooltipConfiguration to listeners on dispatch.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.View;

public class DisplayTooltipSignal : Signal<TooltipConfiguration>
{
}
