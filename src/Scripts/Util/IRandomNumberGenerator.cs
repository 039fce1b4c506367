/*
 * Declares one int Range call over two int bounds.
 */
namespace Alsanor.RoadToGlory.Util
{
    public interface IRandomNumberGenerator
    {
        int Range(int inclusiveMin, int exclusiveMax);
    }
}
