/*
 * Opens the Google Play Store link from Constants through the injected environment's OpenURL call.
 */
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Commands
{
	public class OpenGooglePlayStoreLink : strange.extensions.command.impl.Command
	{
		[Inject]
		public IBaconEnvironment BaconEnvironment { get; set; }

		public override void Execute ()
		{			
			BaconEnvironment.OpenURL (Constants.GOOGLE_PLAY_STORE_LINK);
		}
	}
}
