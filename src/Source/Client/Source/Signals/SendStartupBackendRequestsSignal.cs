/*
 * Parameterless StrangeIoC signal; dispatching carries no data to its handlers.
 */
using strange.extensions.signal.impl;

public class SendStartupBackendRequestsSignal : Signal
{
}
