/*
 * Declares void operations whose outcome comes back only through callbacks. A success Action
 * receives a PracticeMatchCandidatesVO or a DateTime, and an Action<Exception> receives any
 * failure.
 */
using System;
using Alsanor.RoadToGlory.Models;


namespace Alsanor.RoadToGlory.Service
{
    public interface IPracticeMatchService
    {
        void GetPracticeMatchCandidates(Action<PracticeMatchCandidatesVO> successHandler, Action<Exception> errorHandler);

        void SetPracticeMatch(CompetitionType type, Action<DateTime> successHandler, Action<Exception> errorHandler);

        void SetCheatPracticeMatch(CompetitionType type, long matchTime, Action<DateTime> successHandler, Action<Exception> errorHandler);
    }
}
