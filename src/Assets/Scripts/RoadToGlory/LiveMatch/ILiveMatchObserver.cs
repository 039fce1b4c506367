using System;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.LiveMatch
{
    public interface ILiveMatchObserver
    {
        event Action<MatchSchedule> OnLiveMatchEnded;

        event Action OnLiveMatchStarted;

        PostMatchVO ActiveLiveMatch { get; }

        MatchSchedule ActiveLiveMatchSchedule { get; }

        int CurrentTickId { get; }

        void StartObserving();

        void StopObserving();

        void UpdateActiveLiveMatchIfAvailable();

        bool HasActiveLiveMatch();
    }
}
