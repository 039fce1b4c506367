/*
 * Exposes an IMenuNotificationUtil through a single read-only property.
 */
namespace Alsanor.RoadToGlory.Mediators {
    public interface IMenuNotificationUtilProvider {
        IMenuNotificationUtil MenuNotificationUtil { get; }
    }
}
