using System.Collections.Generic;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
	public class ClubManagementMediator : Mediator<UI.ClubManagementView>
	{
		private readonly List<IMediator> _subMediators = new List<IMediator>();

		private SponsorshipMediator _sponsorshipMediator;
		private JerseyCustomizationMediator _jerseyCustomizationMediator;
		private EmblemCustomizationMediator _emblemCustomizationView;

		[Inject] public IMediatorFactory MediatorFactory { get; set; }
		[Inject] public ViewedCustomizationSignal ViewedCustomizationSignal { get; set; }

		public override void OnRegister()
		{
			base.OnRegister();

			_sponsorshipMediator = (SponsorshipMediator) MediatorFactory.GetMediator(view.SponsorshipView);
			_jerseyCustomizationMediator = (JerseyCustomizationMediator) MediatorFactory.GetMediator(view.JerseyCustomizationView);
			_emblemCustomizationView = (EmblemCustomizationMediator) MediatorFactory.GetMediator(view.EmblemCustomizationView);
			AddSubMediators();
		}

		private void AddSubMediators()
		{
			_subMediators.Add(_sponsorshipMediator);
			_subMediators.Add(_jerseyCustomizationMediator);
			_subMediators.Add(_emblemCustomizationView);
		}

		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();

			DispatchViewTypeChange(ViewType.club_management);
			_subMediators.FindAll(x => x.viewDidLoad).ForEach(mediator => { mediator.OnViewWillAppear(); });
			view.HorizontalPager.OnIndexChanged += OnIndexChangedHandler;
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();

			_subMediators.ForEach(mediator => { mediator.OnViewWillDisappear(); });
			view.HorizontalPager.OnIndexChanged -= OnIndexChangedHandler;
		}

		private void OnIndexChangedHandler(int index)
		{
			if (index > 0)
			{
				ViewedCustomizationSignal.Dispatch();
			}
		}
	}
}
