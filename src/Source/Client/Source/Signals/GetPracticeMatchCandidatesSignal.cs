/*
 * StrangeIoC signal carrying a PracticeMatchCandidatesVO callback and an exception callback.
 */
using System;
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Models;

public class GetPracticeMatchCandidatesSignal : Signal<Action<PracticeMatchCandidatesVO>, Action<Exception>>
{
}
