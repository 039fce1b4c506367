/*
 * Base class for the notification schedulers that holds the injected notification, localization
 * and time services. Its protected Schedule passes the delay, header, message and tag straight to
 * the local notification service. Subclasses implement the parameterless Schedule to decide what
 * to send and when.
 */
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Notification
{
	public abstract class BaseNotificationScheduler
	{
		protected    BaseNotificationScheduler()
		{
		}
		
		[Inject]
		public ILocalNotificationService LocalNotificationService {
			get;
			set;
		}
		
		[Inject]
		public ILocalizationService LocalizationService {
			get;
			set;
		}
		
		[Inject]
		public ITimeUtil TimeUtil {
			get;
			set;
		}
		
		protected void Schedule (int seconds,  string header, string message, string tag)
		{
			LocalNotificationService.ScheduleLocalNotificationIn(seconds, header, message, tag);
		}
		
		public abstract void Schedule ();
	}
}
