/*
 * Popup that shows one localized message and closes on its close button. The localization key
 * arrives as the view payload; a payload that is not a string leaves key null.
 */
using UnityEngine;
using UnityEngine.Events;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.UI;
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
    public class ModalFtueInfoMediator : Mediator<ModalFtueInfo>
    {


        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            view.closeButton.onClick.AddListener(CloseView);
            string key = payload as string;
            view.infoLabel.text = localization.GetText(key);
        }

        public override void OnViewWillDisappear()
        {
            view.closeButton.onClick.RemoveListener(CloseView);
        }

        /// <summary>
        /// Empty override, so back does nothing here; only the close button dismisses the popup.
        /// </summary>
        public override void OnBackButtonClicked()
        {
        }

        private void CloseView()
        {
            ViewManager.CloseView(this);
        }
    }
}
