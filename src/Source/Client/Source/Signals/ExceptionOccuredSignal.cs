/*
 * Parameterless StrangeIoC signal; subscribers are called with no arguments.
 */
using strange.extensions.signal.impl;

public class ExceptionOccuredSignal : Signal
{
}
