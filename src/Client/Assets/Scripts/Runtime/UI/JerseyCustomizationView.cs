namespace Alsanor.RoadToGlory.UI
{
	using RoadToGlory.Mediators;

	/// <summary>
	/// The {@link JerseyCustomizationView} used to customize the user's {@link Jersey}s.
	/// </summary>
	public class JerseyCustomizationView : MediatorView
	{
		public CustomizationKitGrid CustomizationKitGrid;
	}
}
