/*
 * Parameterless StrangeIoC signal; listeners receive no arguments when it is dispatched.
 */
using strange.extensions.signal.impl;

public class ForceUpdateSignal : Signal
{
}
