/*
 * Helpshift support access: a notification check with a change callback, plus display of the FAQ
 * and the feedback form.
 */
namespace Alsanor.RoadToGlory.Service {
    using System;

    public interface IHelpshiftService {
        Action OnNotificationStatusChanged { get; set; }

        bool HasNotification ();
        void ShowFAQ();
        void ShowFeedbackForm();
    }
}
