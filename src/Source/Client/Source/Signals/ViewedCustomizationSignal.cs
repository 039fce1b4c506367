/*
 * Parameterless StrangeIoC signal adding no members to the base Signal.
 */
using strange.extensions.signal.impl;

public class ViewedCustomizationSignal : Signal
{
}
