/*
 * Declares one void call that takes a breadcrumb string.
 */
namespace Alsanor.RoadToGlory.Util
{
    public interface IBreadcrumbHelper
    {
        void AddBreadcrumb(string breadcrumb);
    }
}
