/*
 * No-argument StrangeIoC signal inheriting all behaviour from Signal.
 */
using strange.extensions.signal.impl;

public class PostponeAppRatingSignal : Signal
{
}
