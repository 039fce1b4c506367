using System;
using Alsanor.RoadToGlory.Teams;
using strange.extensions.signal.impl;

public class HirePremiumMarketPlayerSignal : Signal<TeamPlayerData, Action, Action<Exception>>
{
}
