/*
 * Declares a class with no fields, methods or behaviour of its own.
 */
namespace Alsanor.RoadToGlory.Announcer
{
    public class SummaryGenerator
    {

    }
}
