using strange.extensions.signal.impl;

public class StartFtueSignal : Signal
{
}
