using strange.extensions.signal.impl;

public class PostMatchViewedSignal : Signal<string>
{
}
