/*
 * Argument-free StrangeIoC signal; the class body adds nothing.
 */
using strange.extensions.signal.impl;

public class SwappedInBenchPlayerSignal : Signal
{
}
