/*
 * Schedules a collect-merchandise notification for when the merchandise manager's bucket fills.
 * The delay is the whole seconds from TimeUtil.CurrentTime to BucketFillsAt. A fill time that
 * truncates to 0 or below schedules nothing.
 */
using Alsanor.RoadToGlory.Manager;

namespace Alsanor.RoadToGlory.Notification
{
	public class MerchandiseNotificationScheduler : BaseNotificationScheduler
	{
        public MerchandiseNotificationScheduler()
		{
		}

		[Inject]
		public IMerchandiseManager MerchandiseManager { get; set; }

		public override void Schedule ()
		{
			var secondsUntilBucketFilled = (int)MerchandiseManager.BucketFillsAt.Subtract(TimeUtil.CurrentTime).TotalSeconds;

			if(secondsUntilBucketFilled <= 0) {
				return;
			}
			
			var header = LocalizationService.GetText("notification_local_collect_merchandise");
			var message = LocalizationService.GetText("notification_local_body_collect_merchandise");
			Schedule(secondsUntilBucketFilled, header, message, "roadtoglory_merch");
		}
	}
}
