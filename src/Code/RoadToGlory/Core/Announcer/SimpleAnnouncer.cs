/*
 * Turns a match's game events into commentary that is looked up by tick. Setup must run first: it
 * asks the injected summary factory to build summaries keyed by tick id from the events, both
 * teams and their tactics, and keeps them. Each later request for a tick picks the commentary
 * factory method that matches that summary's concrete type.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Game;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Announcer
{
    public class SimpleAnnouncer : ISimpleAnnouncer
    {
        /// <summary>
        /// Keyed by tick id; stays null until Setup runs, so GetCommentaryForTickId needs Setup to
        /// have been called first.
        /// </summary>
        private Dictionary<int, IPositionSummary> _summaries;

        [Inject]
        public ISummaryFactory SummaryFactory { get; set; }

        [Inject]
        public ICommentaryFactory CommentaryFactory { get; set; }

        public void Setup(List<GameEvent> allGameEvents, Team home, Team away,TacticsType homeTacticsType,TacticsType awayTacticsType)
        {
            _summaries = SummaryFactory.GenerateSummaries(allGameEvents, home, away,homeTacticsType,awayTacticsType);
        }

        public List<SimCommentary> GetCommentaryForTickId(int tickId)
        {
            IPositionSummary summary;
            // A tick with no entry leaves summary null, which falls through to the null return
            // below.
            _summaries.TryGetValue(tickId, out summary);

            if (summary != null)
            {
                if (summary is OpenPlaySummary)
                {
                    return CommentaryFactory.GetCommentaryForOpenPlay((OpenPlaySummary) summary);
                }
                if (summary is FoulSummary)
                {
                    return CommentaryFactory.GetCommentaryForFoul((FoulSummary)summary);
                }
                if (summary is CornerSummary)
                {
                    return CommentaryFactory.GetCommentaryForCorner((CornerSummary)summary);
                }
                if (summary is FreeKickSummary)
                {
                    return CommentaryFactory.GetCommentaryForFreeKick((FreeKickSummary)summary);
                }
            }

            // Null both for ticks without a summary and for summary types that none of the four
            // checks match.
            return null;
        }
    }
}
