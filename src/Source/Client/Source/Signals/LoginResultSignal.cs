using strange.extensions.signal.impl;

public class LoginResultSignal : Signal<bool>
{
}
