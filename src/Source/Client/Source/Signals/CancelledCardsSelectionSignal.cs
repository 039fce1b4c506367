/*
 * StrangeIoC signal dispatching one List<CardType> argument to its listeners.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Models;

public class CancelledCardsSelectionSignal : Signal<List<CardType>>
{
}
