/*
 * StrangeIoC signal with no payload; only the dispatch itself is delivered.
 */
using strange.extensions.signal.impl;

public class GetAllBackendEventsSignal : Signal
{
}
