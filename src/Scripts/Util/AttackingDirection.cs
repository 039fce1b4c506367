/*
 * Names two directions, Up and Down, which take the default values 0 and 1.
 */
namespace Alsanor.RoadToGlory.Util
{
    public enum AttackingDirection
    {
        Up,
        Down
    }
}
