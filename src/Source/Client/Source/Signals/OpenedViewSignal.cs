using Alsanor.RoadToGlory.View;
using strange.extensions.signal.impl;

public class OpenedViewSignal : Signal<ViewOpenSignalPayload>
{
}
