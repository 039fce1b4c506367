/*
 * StrangeIoC signal carrying a competition type, a long, and DateTime and exception callbacks.
 */
using System;
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Models;

public class CheatSchedulePracticeMatchSignal : Signal<CompetitionType, long, Action<DateTime>, Action<Exception>>
{
}
