/*
 * Fills the fatal error popup with localized header and button text and shows the string carried
 * in the payload as its content. The retry listener is added on appear and removed on disappear,
 * so showing the popup again does not stack handlers. Retry dispatches the restart signal and then
 * closes the popup.
 */
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
    public class FatalErrorMediator : Alsanor.Strange.Mediators.Mediator<FatalErrorView>
    {
        public override Alsanor.Strange.Mediators.MediatorType MediatorType
        {
            get { return Alsanor.Strange.Mediators.MediatorType.Popup; }
        }

        [Inject]
        public RestartApplicationSignal RestartApplicationSignal { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }
        
        /// <summary>
        /// The `as` cast yields null for a non-string payload, and the content label then gets
        /// null.
        /// </summary>
        private string _contentText { get { return this.payload as string;} }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            this.view.HeaderLabel.text = this.LocalizationService.GetText("fatal_error_header");
            this.view.ContentLabel.text = _contentText;
            this.view.Retrybutton.onClick.AddListener(OnRetryButtonClicked);
            this.view.Retrybutton.GetLabel().text = this.LocalizationService.GetText("fatal_error_button");
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();

            this.view.Retrybutton.onClick.RemoveAllListeners();
        }

        private void OnRetryButtonClicked()
        {
            // The restart signal is dispatched before the popup is closed.
            this.RestartApplicationSignal.Dispatch();
            this.ViewManager.CloseView(this, null, CloseType.Ok);
        }
    }
}
