using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Net.Http;

public class ConnectionForbiddenSignal : Signal<BackendException>
{
}
