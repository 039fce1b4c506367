using Alsanor.RoadToGlory.Teams;
using strange.extensions.signal.impl;

public class SendSkipCardTimeoutSignal : Signal<TeamPlayerData>
{
}
