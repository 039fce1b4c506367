/*
 * Parameterless StrangeIoC signal; dispatching it simply invokes every registered listener.
 */
using strange.extensions.signal.impl;

public class PerformAppRatingSignal : Signal
{
}
