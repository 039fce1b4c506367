using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    // An outdated client: the only way on is the store's update.
    public class ForcedUpdateMediator : Mediator<ForcedUpdateView>
    {
        [Inject]
        public UpdateNowSignal UpdateNowSignal { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnRegister()
        {
            view.UpdateButton.onClick.AddListener(OnUpdateClicked);
        }

        public override void OnRemove()
        {
            view.UpdateButton.onClick.RemoveListener(OnUpdateClicked);
            base.OnRemove();
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.Title.text = localization.GetText("forced_update_title");
            view.Message.text = localization.GetText("forced_update_text");
            view.UpdateButton.GetLabel().text = localization.GetText("forced_update_button");
        }

        public override void OnBackButtonClicked()
        {
        }

        private void OnUpdateClicked()
        {
            UpdateNowSignal.Dispatch();
        }
    }
}
