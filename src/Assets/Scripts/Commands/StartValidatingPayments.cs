/*
 * Starts the payment validator; the command is not retained, so it completes as soon as validation
 * has been started.
 */
using Alsanor.RoadToGlory.Economy.Payment;

namespace Alsanor.RoadToGlory.Commands
{
    public class StartValidatingPayments : strange.extensions.command.impl.Command
    {
        [Inject]
        public IPaymentValidator PaymentValidator { get; set; }

        public override void Execute()
        {
            PaymentValidator.StartValidating();
        }
    }
}
