/*
 * Turns a customization response in JSON into a CustomizationDataVO.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface ICustomizationDataParser {
        CustomizationDataVO Parse(JsonData response);
    }
}
