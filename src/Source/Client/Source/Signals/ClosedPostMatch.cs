/*
 * StrangeIoC signal that hands a single string to its listeners.
 */
using strange.extensions.signal.impl;

public class ClosedPostMatchSignal : Signal<string>
{
}
