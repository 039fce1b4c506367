using Facebook;

namespace Alsanor.RoadToGlory.Service {
    public class FacebookService : IFacebookService {
        public void NotifyActivation() {
            FacebookSdk.ActivateApp();
        }
    }
}
