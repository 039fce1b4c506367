/*
 * Has one member, LateUpdate, which is value 0 and the default.
 */
namespace Alsanor.RoadToGlory.Util
{
    public enum UnityCallbackType
    {
        LateUpdate
    }
}
