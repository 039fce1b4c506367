using strange.extensions.signal.impl;

public class TeamNameChangedSignal : Signal
{
}
