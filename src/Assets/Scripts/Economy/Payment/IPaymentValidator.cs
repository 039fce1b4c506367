namespace Alsanor.RoadToGlory.Economy.Payment
{
    public interface IPaymentValidator
    {
        bool IsValidating { get; }

        void StartValidating();

        void AddPurchaseToValidate(ProductPayment productPayment);

        void UpdatePurchaseStatus(ProductPayment purchase, bool validated);
    }
}
