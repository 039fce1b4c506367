using strange.extensions.signal.impl;

public class ContinueFtueSignal : Signal
{
}
