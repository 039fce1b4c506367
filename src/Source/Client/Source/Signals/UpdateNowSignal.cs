/*
 * StrangeIoC Signal subclass without payload; dispatch passes no arguments.
 */
using strange.extensions.signal.impl;

public class UpdateNowSignal : Signal
{
}
