using strange.extensions.signal.impl;

public class SendSkipDrillSignal : Signal
{
}
