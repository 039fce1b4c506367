using System;
using Alsanor.RoadToGlory.Models;
using strange.extensions.signal.impl;

public class LoadMatchDataSignal : Signal<string, Action<PostMatchVO>, Action<Exception>>
{
}
