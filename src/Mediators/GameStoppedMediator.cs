using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    // The game-shutdown views: one that cannot continue (the shutdown date is past) has no way past it.
    public class GameStoppedMediator : Mediator<GameStoppedView>
    {
        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        private bool CanContinue
        {
            get
            {
                var shutdownPayload = payload as ShutdownPayload;
                return shutdownPayload != null && shutdownPayload.CanContinue;
            }
        }

        public override void OnRegister()
        {
            view.ContinueButton.onClick.AddListener(OnContinueClicked);
        }

        public override void OnRemove()
        {
            view.ContinueButton.onClick.RemoveListener(OnContinueClicked);
            base.OnRemove();
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.Title.text = localization.GetText("game_shutdown_title");
            view.Message.text = localization.GetText(viewType == ViewType.game_shutdown_iap_modal ? "game_shutdown_iap_text"
                : CanContinue ? "game_shutting_down_text" : "game_shutdown_text");
            view.ContinueButton.GetLabel().text = localization.GetText("button_continue");
            view.ContinueButton.gameObject.SetActive(CanContinue);
        }

        public override void OnBackButtonClicked()
        {
            OnContinueClicked();
        }

        private void OnContinueClicked()
        {
            if (CanContinue)
            {
                ViewManager.CloseView(this, null, CloseType.Ok);
            }
        }
    }
}
