using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Announcer
{
    public interface ICommentaryFactory
    {
        List<SimCommentary> GetCommentaryForOpenPlay(OpenPlaySummary summary);

        List<SimCommentary> GetCommentaryForFreeKick(FreeKickSummary summary);

        List<SimCommentary> GetCommentaryForCorner(CornerSummary summary);

        List<SimCommentary> GetCommentaryForFoul(FoulSummary summary);
    }
}
