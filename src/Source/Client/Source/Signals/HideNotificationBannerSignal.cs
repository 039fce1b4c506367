/*
 * StrangeIoC signal without arguments; listeners are invoked bare on dispatch.
 */
using strange.extensions.signal.impl;

public class HideNotificationBannerSignal : Signal
{
}
