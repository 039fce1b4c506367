/*
 * Emblem record holding an id, a sprite name and a name, as listed by IEmblemDataModel.
 */
namespace Alsanor.RoadToGlory.Models
{
    public struct EmblemData
    {
        public int Id;
        public string SpriteName;
        public string Name;
    }
}
