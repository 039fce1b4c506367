/*
 * Bare StrangeIoC signal; its Dispatch takes no arguments.
 */
using strange.extensions.signal.impl;

public class JoinProcessCompletedSignal : Signal
{
}
