using System;
using Alsanor.RoadToGlory.Teams;
using strange.extensions.signal.impl;

public class TryHealInjuredPlayerSignal : Signal<TeamPlayerData, Action, string>
{
}
