/*
 * Execute is empty. Running this command only makes the injector resolve the five injected
 * services, including the exception observer and the backend host, when the command is constructed
 * and injected.
 */
using Alsanor.RoadToGlory.Economy.Payment;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Commands
{
	public class PerformForcedInstantiations : strange.extensions.command.impl.Command
	{
		[Inject]
		public ITransferMarketNotificationUpdater TransferMarketNotificationUpdater { get; set; }

		[Inject]
		public IHelpshiftService HelpshiftService { get; set; }

		[Inject]
		public IPaymentService PaymentService { get; set; }

		[Inject]
		public ExceptionObserver ExceptionObserver { get; set; }

		[Inject]
		public IBackendHost BackendHost { get; set; }

		public override void Execute ()
		{
		}
	}
}
