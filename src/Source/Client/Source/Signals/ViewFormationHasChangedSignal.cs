/*
 * StrangeIoC signal whose listeners receive one bool on dispatch.
 */
using strange.extensions.signal.impl;

public class ViewFormationHasChangedSignal : Signal<bool>
{
}
