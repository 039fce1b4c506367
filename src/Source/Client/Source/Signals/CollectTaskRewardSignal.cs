using Alsanor.RoadToGlory.Ftue;
using strange.extensions.signal.impl;

public class CollectTaskRewardSignal : Signal<Task>
{
}
