/*
 * Opens the Apple App Store link from Constants through the injected environment's OpenURL call.
 */
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Commands
{
	public class OpenAppleAppStoreLink : strange.extensions.command.impl.Command
	{
		[Inject]
		public IBaconEnvironment BaconEnvironment { get; set; }

		public override void Execute ()
		{			
			BaconEnvironment.OpenURL (Constants.APPLE_APP_STORE_LINK);
		}
	}
}
