/*
 * Both void overloads take the target dictionary and a PaymentAction. They differ only in naming
 * the product by a ProductPayment or by a productId string, and errorMessage is optional in both.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Economy.Payment;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface IPaymentParameterAdder
    {
        void AddParameters(Dictionary<string, object> data, PaymentAction action, ProductPayment payment, string errorMessage = "");

        void AddParameters(Dictionary<string, object> data, PaymentAction action, string productId, string errorMessage = "");
    }
}
