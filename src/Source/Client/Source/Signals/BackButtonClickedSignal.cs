/*
 * Argument-less StrangeIoC signal; its body adds nothing to the base Signal.
 */
using strange.extensions.signal.impl;

public class BackButtonClickedSignal : Signal
{
}
