using strange.extensions.signal.impl;

public class GetPremiumMarketPlayersSignal : Signal
{
}
