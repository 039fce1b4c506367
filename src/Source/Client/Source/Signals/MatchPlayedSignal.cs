using Alsanor.RoadToGlory.Models;
using strange.extensions.signal.impl;

public class MatchPlayedSignal : Signal<MatchSchedule>
{
}
