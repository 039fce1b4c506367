/*
 * StrangeIoC Signal subtype without generic arguments or added members.
 */
using strange.extensions.signal.impl;

public class ShowAppRatingSignal : Signal
{
}
