/*
 * Maps a ViewType to a resource path string for that screen.
 */
namespace Alsanor.RoadToGlory.View
{
    public interface IResourcePathResolver
    {
        string GetPathForScreen(ViewType viewType);
    }
}
