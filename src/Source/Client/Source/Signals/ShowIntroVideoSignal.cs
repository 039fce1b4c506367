/*
 * Bare Signal subclass from StrangeIoC; its listeners take no arguments.
 */
using strange.extensions.signal.impl;

public class ShowIntroVideoSignal : Signal
{
}
