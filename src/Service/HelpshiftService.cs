using System;
using Helpshift;

namespace Alsanor.RoadToGlory.Service {
    public class HelpshiftService : IHelpshiftService {
        public Action OnNotificationStatusChanged { get; set; }

        public HelpshiftService() {
            HelpshiftSdk.NotificationCountChanged += () => {
                if (OnNotificationStatusChanged != null) {
                    OnNotificationStatusChanged();
                }
            };
        }

        public bool HasNotification() {
            return HelpshiftSdk.NotificationCount > 0;
        }

        public void ShowFAQ() {
            HelpshiftSdk.ShowFAQs();
        }

        public void ShowFeedbackForm() {
            HelpshiftSdk.ShowConversation();
        }
    }
}
