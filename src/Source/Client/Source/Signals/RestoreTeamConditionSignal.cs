using System;
using strange.extensions.signal.impl;

public class RestoreTeamConditionSignal : Signal<Action>
{
}
