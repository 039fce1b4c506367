/*
 * StrangeIoC signal with an empty payload; listeners take no parameters.
 */
using strange.extensions.signal.impl;

public class RestartApplicationSignal : Signal
{
}
