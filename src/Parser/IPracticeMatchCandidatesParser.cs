/*
 * Turns JSON for practice match candidates into a PracticeMatchCandidatesVO.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface IPracticeMatchCandidatesParser {
        PracticeMatchCandidatesVO Parse(JsonData jsonData);
    }
}
