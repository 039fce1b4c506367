using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class LoadingScreenMediator : Mediator<LoadingScreenView>
    {
        [Inject]
        public LoadingScreenShownSignal LoadingScreenShownSignal { get; set; }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            view.LoadingLabel.text = localization.GetText("loading_screen_loading");
        }

        public override void OnViewOpened()
        {
            base.OnViewOpened();
            LoadingScreenShownSignal.Dispatch();
        }
    }
}
