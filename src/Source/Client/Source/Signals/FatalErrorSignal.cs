/*
 * StrangeIoC signal carrying a BackendException together with its BackendExceptionLogType.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Net.Http;

public class FatalErrorSignal : Signal<BackendException, BackendExceptionLogType>
{
}
