/*
 * StrangeIoC signal passing an Action callback for listeners to invoke.
 */
using System;
using strange.extensions.signal.impl;

public class CompleteActiveTaskSignal : Signal<Action>
{
}
