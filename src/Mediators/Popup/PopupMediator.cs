using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Popup
{
    public abstract class PopupMediator<TView> : Mediator<TView> where TView : PopupView
    {
        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.CloseButton.onClick.AddListener(HandleCloseClicked);
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            view.CloseButton.onClick.RemoveListener(HandleCloseClicked);
        }

        public override void OnBackButtonClicked()
        {
            HandleCloseClicked();
        }

        private void HandleCloseClicked()
        {
            ViewManager.CloseView(this, CloseType.Cancel, CloseType.Cancel);
        }
    }
}
