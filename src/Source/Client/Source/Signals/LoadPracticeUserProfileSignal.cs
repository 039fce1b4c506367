using System;
using Alsanor.RoadToGlory.Models;
using strange.extensions.signal.impl;

public class LoadPracticeUserProfileSignal : Signal<string, Action<UserProfilesVO>, Action<Exception>>
{
}
