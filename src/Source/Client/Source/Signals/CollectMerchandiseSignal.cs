using strange.extensions.signal.impl;

public class CollectMerchandiseSignal : Signal<int>
{
}
