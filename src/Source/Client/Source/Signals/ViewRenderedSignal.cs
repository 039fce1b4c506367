/*
 * StrangeIoC signal delivering a single ViewType value to its listeners.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.View;

public class ViewRenderedSignal : Signal<ViewType>
{
}
