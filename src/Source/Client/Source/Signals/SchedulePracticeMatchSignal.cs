/*
 * StrangeIoC signal with a competition type, a DateTime callback and an exception callback.
 */
using System;
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Models;

public class SchedulePracticeMatchSignal : Signal<CompetitionType, Action<DateTime>, Action<Exception>>
{
}
