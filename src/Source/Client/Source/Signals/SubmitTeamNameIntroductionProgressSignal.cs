/*
 * StrangeIoC signal whose listeners receive a single string argument.
 */
using strange.extensions.signal.impl;

public class SubmitTeamNameIntroductionProgressSignal : Signal<string>
{
}
