using strange.extensions.signal.impl;

public class LiveMatchViewedSignal : Signal<bool>
{
}
