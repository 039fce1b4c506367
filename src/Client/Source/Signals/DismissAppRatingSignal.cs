/*
 * Payload-free StrangeIoC signal; dispatching it notifies listeners without passing data.
 */
using strange.extensions.signal.impl;

public class DismissAppRatingSignal : Signal
{
}
