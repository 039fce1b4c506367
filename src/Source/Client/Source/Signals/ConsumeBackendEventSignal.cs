/*
 * StrangeIoC signal with a string, a completion Action and an exception callback.
 */
using System;
using strange.extensions.signal.impl;

public class ConsumeBackendEventSignal : Signal<string, Action, Action<Exception>>
{
}
