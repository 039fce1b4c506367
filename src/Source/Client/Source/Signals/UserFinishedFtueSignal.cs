using strange.extensions.signal.impl;

public class UserFinishedFtueSignal : Signal
{
}
