using strange.extensions.signal.impl;

public class EnterBackgroundSignal : Signal
{
}
