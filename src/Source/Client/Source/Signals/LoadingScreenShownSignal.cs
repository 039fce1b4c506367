/*
 * Parameterless StrangeIoC signal; dispatch notifies listeners without passing any data.
 */
using strange.extensions.signal.impl;

public class LoadingScreenShownSignal : Signal
{
}
