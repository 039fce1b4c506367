/*
 * StrangeIoC signal delivering one FailedBackendRequest to each listener.
 */
using Assets.Sources.Model;
using strange.extensions.signal.impl;

public class NoInternetSignal : Signal<FailedBackendRequest>
{
}
