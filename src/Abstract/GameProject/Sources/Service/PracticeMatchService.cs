/*
 * Thin service facade for practice matches. Each method forwards its arguments and callbacks to an
 * injected signal and returns at once, so results arrive only through the success or error handler
 * that was passed in. No validation happens here.
 */
using strange.extensions.signal.impl;
using System;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Service {
    public class PracticeMatchService : IPracticeMatchService {
        [Inject]
        public GetPracticeMatchCandidatesSignal GetPracticeMatchCandidatesSignal { get; set; }
        [Inject]
        public SchedulePracticeMatchSignal SchedulePracticeMatchSignal { get; set; }
        [Inject]
        public CheatSchedulePracticeMatchSignal CheatSchedulePracticeMatchSignal { get; set; }

        public PracticeMatchService() { }

        public void GetPracticeMatchCandidates (Action <PracticeMatchCandidatesVO> successHandler, Action< Exception> errorHandler) {
            GetPracticeMatchCandidatesSignal.Dispatch(successHandler, errorHandler);
        }

        public void SetPracticeMatch(CompetitionType type, Action<DateTime> successHandler, Action<Exception> errorHandler) {
            SchedulePracticeMatchSignal.Dispatch(type, successHandler, errorHandler);
        }

        /// <summary>
        /// Works like SetPracticeMatch, but also passes an explicit match time as a long value.
        /// </summary>
        public void SetCheatPracticeMatch(CompetitionType type, long matchTime, Action<DateTime> successHandler, Action<Exception> errorHandler) {
            CheatSchedulePracticeMatchSignal.Dispatch(type, matchTime, successHandler, errorHandler);
        }

    }
}
