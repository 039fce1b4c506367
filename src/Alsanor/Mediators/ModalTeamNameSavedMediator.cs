/*
 * Shows a popup with a localized message, the user's name as the team name and the user's emblem.
 * The popup closes itself Duration seconds after appearing, using a coroutine started through
 * Job.make. Unlike the simple message popup, it does not wait for an opening transition.
 */
using System.Collections;
using UnityEngine;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
    /// <summary>
    ///
    /// Mediator that's shown every time a team name has been saved
    /// It shows the team name, team emblem and a customizable message in a popup
    ///
    /// </summary>
    public class ModalTeamNameSavedMediator : Alsanor.Strange.Mediators.Mediator<ModalTeamNameSavedView>
    {
        /// <summary>
        /// Seconds from appear to close, which includes any opening animation.
        /// </summary>
        private const float Duration = 2.0f;

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        [Inject]
        public IUserCustomizationData UserCustomizationData { get; set; }

        [Inject]
        public IEmblemDataModel EmblemDataModel { get; set; }

        public override Alsanor.Strange.Mediators.MediatorType MediatorType
        {
            get { return Alsanor.Strange.Mediators.MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            view.MessageLabel.text = LocalizationService.GetText("enter_name_animation");
            // The team name label shows UserController.userName.
            view.TeamNameLabel.text = UserController.userName;
            view.TeamEmblemIcon.sprite = EmblemDataModel.GetUserEmblem();

            Job.make(HideView(), true);
        }

        #region Private Methods

        private IEnumerator HideView()
        {
            // The wait starts when the view appears, not when it is fully open.
            yield return new WaitForSeconds(Duration);

            ViewManager.CloseView(this, null, CloseType.Ok);
        }

        #endregion Private Methods
    }
}
