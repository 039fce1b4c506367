using System;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Teams;
using strange.extensions.signal.impl;

public class TryReleasePlayerSignal : Signal<TeamPlayerData, Action, Action<ReleasePlayerFailReason>>
{
}
