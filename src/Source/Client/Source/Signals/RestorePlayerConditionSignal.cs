using System;
using Alsanor.RoadToGlory.Teams;
using strange.extensions.signal.impl;

public class RestorePlayerConditionSignal : Signal<TeamPlayerData, Action>
{
}
