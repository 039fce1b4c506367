/*
 * Facebook service with a single call to report app activation.
 */
namespace Alsanor.RoadToGlory.Service {
    public interface IFacebookService {
        void NotifyActivation();
    }
}
