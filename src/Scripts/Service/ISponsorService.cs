using System;

namespace Alsanor.RoadToGlory.Service
{
    public interface ISponsorService
    {
        /// <summary>
        /// Choose a sponsor.
        /// </summary>
        /// <param name="category">The category of the sponsor to choose</param>
        /// <param name="type">The type of the sponsor to choose</param>
        void SignSponsorByID(string category, string type, Action successHandler, Action<Exception> errorHandler);

        void CancelSponsorByID(string category, string type, Action successHandler, Action<Exception> errorHandler);

        /// <summary>
        /// Redeem a sponsor's reward
        /// </summary>
        void CollectSponsor(Action successHandler, Action<Exception> errorHandler);
    }
}
