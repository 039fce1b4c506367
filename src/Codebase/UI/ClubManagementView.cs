using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
	public class ClubManagementView : MediatorView
	{
		public HorizontalPager HorizontalPager;
		public SponsorshipView SponsorshipView;
		public JerseyCustomizationView JerseyCustomizationView;
		public EmblemCustomizationView EmblemCustomizationView;
	}
}
