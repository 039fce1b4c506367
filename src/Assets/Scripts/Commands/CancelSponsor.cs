/*
 * Cancels a sponsor identified by category and type, then shows the outcome in a modal. On
 * success, a localized message with the sponsor type fills a success modal, and the command stays
 * retained until that modal returns its result. The caller's optional callback runs just before
 * release. A failure shows the exception message and fails the command.
 */
using System;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
    public class CancelSponsor : strange.extensions.command.impl.Command
    {
        [Inject]
        public ISponsorService SponsorService { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }
        
        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public SponsorCommandVo SponsorCommandVo { get; set; }

        public override void Execute()
        {
            Retain();
            SponsorService.CancelSponsorByID(SponsorCommandVo.Category, SponsorCommandVo.Type, OnSuccess, OnFailure);
        }

        private void OnSuccess()
        {
            var message = LocalizationService.GetText("sponsor_message_cancel", SponsorCommandVo.Type);
            ViewManager.OpenView(ViewType.modal_success, message, result =>
            {
                if (SponsorCommandVo.OnSuccess != null)
                {
                    SponsorCommandVo.OnSuccess();
                }
                // Release waits for the modal's result callback, so the command outlives the
                // service call.
                Release();
            });
        }

        private void OnFailure(Exception error)
        {
            ViewManager.OpenView(ViewType.modal_failure, error.Message);
            Fail();
        }
    }
}
