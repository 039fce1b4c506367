/*
 * StrangeIoC signal carrying a setup step, a tackling style and a tempo intensity.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Models;

public class FinishedMatchSetupStepSignal : Signal<MatchSetupStep, MatchTacklingStyle, MatchTempoIntensity>
{
}
