/*
 * Declares nine render calls, and every one takes a MatchStateIndicator. Only RenderPlayedMatch
 * and RenderFTUEMatch also receive the MatchSchedule, so the other seven get no match data through
 * their arguments.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.UI.Matches.MatchList
{
	public interface IMatchStateIndicatorRenderer
	{
        void RenderPlayedMatch(MatchSchedule matchSchedule, MatchStateIndicator matchStateIndicator);
        void RenderViewResults(MatchStateIndicator matchStateIndicator);
        void RenderLiveMatch(MatchStateIndicator matchStateIndicator);
        void RenderPreparedMatch(MatchStateIndicator matchStateIndicator);
        void RenderPrepareMatch(MatchStateIndicator matchStateIndicator);
        void RenderFutureMatch(MatchStateIndicator matchStateIndicator);
        void RenderBlockedLiveMatch(MatchStateIndicator matchStateIndicator);
        void RenderFtueFutureMatch(MatchStateIndicator matchStateIndicator);
        void RenderFTUEMatch(MatchSchedule matchSchedule, MatchStateIndicator matchStateIndicator);
	}
}
