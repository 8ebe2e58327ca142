/*
 * Buys a bird through the billing service and tells the buyer the answer through two static
 * events: onNonConsumableSuccess when it was paid for, onPurchaseFailure when it was not.
 */
namespace IAP
{
    public static class Purchaser
    {
        public delegate void PurchaseResult();
        public static event PurchaseResult onNonConsumableSuccess;
        public static event PurchaseResult onPurchaseFailure;

        public static void buyBird(int birdIndex)
        {
            if (Billing.Store.Purchase("bird" + birdIndex))
            {
                if (onNonConsumableSuccess != null)
                {
                    onNonConsumableSuccess();
                }
            }
            else if (onPurchaseFailure != null)
            {
                onPurchaseFailure();
            }
        }
    }
}
