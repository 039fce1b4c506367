/*
 * Seven payment actions valued 0 to 6; tap_buy is value 0 and the default.
 */
namespace Alsanor.RoadToGlory.Tracking
{
    public enum PaymentAction
    {
        tap_buy,
        cancel_payment,
        error_payment,
        confirm_payment,
        validation_succes,
        validation_failed,
        validation_error
    }
}
