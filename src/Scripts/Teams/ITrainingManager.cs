/*
 * Declares drill timing around a settable NextDrillAt DateTime, with two events and queries for
 * availability, remaining time and token cost.
 */
using System;

namespace Alsanor.RoadToGlory.Teams
{
    public interface ITrainingManager
    {
        event Action OnDrillCooldownDidChange;
        event Action OnDrillBecomesAvailable;

        DateTime NextDrillAt { get; set; }

        bool IsDrillAvailable();

        int SecondsUntilDrillIsAvailable();

        string RemainingFormattedDrillTime();

        int TokenCostToSkipCooldown();
    }
}
