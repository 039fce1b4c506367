/*
 * Parameterless StrangeIoC signal; dispatch calls listeners without handing over any data.
 */
using strange.extensions.signal.impl;

public class StartedNewTaskSignal : Signal
{
}
