/*
 * StrangeIoC signal declaring no payload; handlers receive nothing on dispatch.
 */
using strange.extensions.signal.impl;

public class ShowHelpSignal : Signal
{
}
