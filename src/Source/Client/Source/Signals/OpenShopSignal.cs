/*
 * StrangeIoC signal carrying one OpenShopPayload to its listeners.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Commands;

public class OpenShopSignal : Signal<OpenShopPayload>
{
}
