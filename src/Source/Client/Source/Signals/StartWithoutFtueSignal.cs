using strange.extensions.signal.impl;

public class StartWithoutFtueSignal : Signal
{
}
