using LitJson;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public interface IConfigParser
    {
        string JsonKey();

        void Parse(JsonData json);
    }
}
