using Alsanor.RoadToGlory.Model;
using strange.extensions.signal.impl;

public class ChangeFormationSignal : Signal<IFormationChanges>
{
}
