using strange.extensions.signal.impl;

public class LoadLeagueTableSignal : Signal
{
}
