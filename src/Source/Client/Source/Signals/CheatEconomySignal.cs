using strange.extensions.signal.impl;

public class CheatEconomySignal : Signal<int>
{
}
