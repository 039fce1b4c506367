using System;
using Alsanor.RoadToGlory.Models;
using strange.extensions.signal.impl;

public class LoadUserProfileSignal : Signal<string[], Action<UserProfilesVO>, Action<Exception>>
{
}
