/*
 * StrangeIoC signal carrying a string and a bool to listeners.
 */
using strange.extensions.signal.impl;

public class TriedTeamNameChangeSignal : Signal<string, bool>
{
}
