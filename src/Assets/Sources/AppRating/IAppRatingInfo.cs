using System;

namespace Alsanor.RoadToGlory.AppRating
{
    public interface IAppRatingInfo
    {
        DateTime PostponedDate { get; }

        bool HasAlreadyRatedApp();

        void PersistAppHasBeenRated();

        void PostponeAppRating();
    }
}
