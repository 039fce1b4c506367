/*
 * StrangeIoC signal with no type parameters, so listeners receive no arguments.
 */
using strange.extensions.signal.impl;

public class AudioSettingsChangedSignal : Signal
{
}
