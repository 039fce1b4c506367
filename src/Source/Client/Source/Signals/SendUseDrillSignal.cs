using Alsanor.RoadToGlory.Models;
using strange.extensions.signal.impl;

public class SendUseDrillSignal : Signal<DrillType, int>
{
}
