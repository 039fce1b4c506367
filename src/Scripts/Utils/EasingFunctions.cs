/*
 * Delegate that takes t and d, with b defaulting to 0 and c to 1, and returns a float.
 */
namespace Alsanor.RoadToGlory.Utils
{
    public delegate float EquationDelegate (float t, float d, float b = 0.0f, float c = 1.0f);
}
