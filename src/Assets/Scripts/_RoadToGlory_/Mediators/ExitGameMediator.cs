/*
 * Drives the quit-confirmation popup. When the view appears it attaches click handlers to the quit
 * and cancel buttons and sets their labels from localization. When it disappears it removes those
 * handlers again, so reopening the popup does not stack duplicate listeners. Quit ends the
 * application, and cancel asks the view manager to close this mediator's view with a cancel close
 * type.
 */
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;
using UnityEngine;
using Application = UnityEngine.Application;

namespace Alsanor.RoadToGlory.Mediators
{
    public class ExitGameMediator : Mediator<ExitGameView>
    {
        public override MediatorType MediatorType => MediatorType.Popup;

        [Inject]
        public IBackendService BackendService { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            view.QuitButton.onClick.AddListener(OnQuitButtonClicked);
            view.QuitButton.GetLabel().text = LocalizationService.GetText("button_quit");

            view.CancelButton.onClick.AddListener(OnCancelButtonClicked);
            view.CancelButton.GetLabel().text = LocalizationService.GetText("button_cancel");
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            // RemoveAllListeners clears every runtime listener on these buttons, not only the ones
            // added in OnViewWillAppear.
            view.QuitButton.onClick.RemoveAllListeners();
            view.CancelButton.onClick.RemoveAllListeners();
        }

        private void OnQuitButtonClicked()
        {
            Application.Quit();
        }

        private void OnCancelButtonClicked()
        {
            ViewManager.CloseView(this, null, CloseType.Cancel);
        }
    }
}
