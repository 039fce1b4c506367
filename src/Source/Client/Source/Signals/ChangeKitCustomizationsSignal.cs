/*
 * StrangeIoC signal carrying a single CustomizationKitVo to each listener.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.User;

public class ChangeKitCustomizationsSignal : Signal<CustomizationKitVo>
{
}
