/*
 * StrangeIoC signal with a string, a PostMatchVO callback and an exception callback.
 */
using System;
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Models;

public class LoadMatchCollectRewardsSignal : Signal<string, Action<PostMatchVO>, Action<Exception>>
{
}
