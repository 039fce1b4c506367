/*
 * Handles a forbidden connection. It first dispatches the BackendException to the log signal as an
 * Error, then opens the failure modal with the exception's message as its payload.
 */
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
    public class HandleConnectionForbidden : strange.extensions.command.impl.Command
    {
        [Inject]
        public BackendException BackendException { get; set; }

        [Inject]
        public LogBackendExceptionSignal LogBackendExceptionSignal { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        public override void Execute()
        {
            LogBackendExceptionSignal.Dispatch(BackendException, BackendExceptionLogType.Error);
            ViewManager.OpenView(ViewType.modal_failure, BackendException.Message);
        }
    }
}
