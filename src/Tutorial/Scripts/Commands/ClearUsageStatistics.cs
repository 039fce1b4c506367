/*
 * Clears the usage statistics that the app rating checks read, but only when
 * AppRatingConfig.ShouldResetAfterCrash is set; otherwise nothing changes.
 */
using Alsanor.RoadToGlory.Model;

namespace Alsanor.RoadToGlory.Commands
{
	public class ClearUsageStatistics : strange.extensions.command.impl.Command
	{
		[Inject]
		public IUsageStatistics UsageStatistics { get; set; }

		[Inject]
		public AppRatingConfig AppRatingConfig { get; set; }

		public override void Execute ()
		{
			if (AppRatingConfig.ShouldResetAfterCrash)
			{
				UsageStatistics.Clear ();
			}
		}
	}
}
