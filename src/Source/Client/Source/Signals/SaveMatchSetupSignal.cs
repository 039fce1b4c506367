using strange.extensions.signal.impl;

public class SaveMatchSetupSignal : Signal<string>
{
}
