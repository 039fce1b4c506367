/*
 * Records in persistent storage that the customization screen has been viewed by saving the value
 * 1 under viewed_customization_screen.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Persistance;

namespace Alsanor.RoadToGlory.Commands
{
	public class SetViewedCustomization : Command
	{
		[Inject]
		public IBaconStorage BaconStorage { get; set; }

		public override void Execute()
		{
			BaconStorage.SaveInt("viewed_customization_screen", 1, false);
		}
	}
}
