/*
 * StrangeIoC signal whose listeners receive one ProductPayment argument.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Economy.Payment;

public class PaymentValidationFailed : Signal<ProductPayment>
{
}
