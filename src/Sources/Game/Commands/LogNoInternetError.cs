/*
 * Forwards the exception of a failed backend request to the backend exception logging signal with
 * Warning severity, so a missing connection is logged below error level.
 */
using Assets.Sources.Model;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands
{
    public class LogNoInternetError : Command
    {
        [Inject]
        public FailedBackendRequest FailedBackendRequest { get; set; }

        [Inject]
        public LogBackendExceptionSignal LogBackendExceptionSignal { get; set; }

        public override void Execute()
        {
            LogBackendExceptionSignal.Dispatch(FailedBackendRequest.Exception, BackendExceptionLogType.Warning);
        }
    }
}
