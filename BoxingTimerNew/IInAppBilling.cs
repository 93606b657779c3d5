/*
 * One-method contract that starts the purchase of a product by its ID.
 */
namespace BoxingTimerNew
{
    public interface IInAppBilling
    {
        void Pay(string productId);
    }
}
