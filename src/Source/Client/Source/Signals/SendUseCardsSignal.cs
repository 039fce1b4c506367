using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using strange.extensions.signal.impl;

public class SendUseCardsSignal : Signal<List<CardType>, TeamPlayerData>
{
}
