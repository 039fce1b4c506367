/*
 * Parameterless StrangeIoC signal; dispatching it calls listeners with no data.
 */
using strange.extensions.signal.impl;

public class ExitBackgroundSignal : Signal
{
}
