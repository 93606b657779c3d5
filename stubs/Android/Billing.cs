// Stand-in for Xamarin.InAppBilling (Google Play billing). It answers unpaid: there are no
// purchases and BuyProduct buys nothing. Only a test's own call may add a paid product.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Stubs;

namespace Xamarin.InAppBilling
{
    public class Purchase
    {
        public string ProductId { get; set; }
    }

    public delegate void OnProductPurchasedDelegate(int response, Purchase purchase, string purchaseData, string purchaseSignature);

    public class InAppBillingHandler
    {
        private const int PurchaseRequestCode = 1001;
        private readonly Activity _activity;

        internal InAppBillingHandler(Activity activity)
        {
            _activity = activity;
        }

        public event OnProductPurchasedDelegate OnProductPurchased;

        public IList<Purchase> GetPurchases(string itemType) =>
            InAppBillingServiceConnection.PaidProductsForTests.Select(p => new Purchase { ProductId = p }).ToList();

        /// <summary>
        /// The store's purchase screen answers through the activity's OnActivityResult: Ok only for
        /// a product that a test has paid for, otherwise Canceled.
        /// </summary>
        public void BuyProduct(string productId, string itemType, string payload)
        {
            var paid = InAppBillingServiceConnection.PaidProductsForTests.Contains(productId);
            Phone.Current.Post(() => _activity.OnActivityResult(PurchaseRequestCode, paid ? Result.Ok : Result.Canceled, new Intent { ProductId = productId }));
        }

        public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == PurchaseRequestCode && resultCode == Result.Ok)
                OnProductPurchased?.Invoke(0, new Purchase { ProductId = data.ProductId }, string.Empty, string.Empty);
        }
    }

    public class InAppBillingServiceConnection
    {
        private readonly Activity _activity;

        /// <summary>
        /// Products the user has paid for: empty, and only a test's own call adds one.
        /// </summary>
        public static readonly HashSet<string> PaidProductsForTests = new HashSet<string>();

        public InAppBillingServiceConnection(Activity activity, string publicKey)
        {
            _activity = activity;
        }

        public event Action OnConnected;

        public InAppBillingHandler BillingHandler { get; private set; }

        public void Connect()
        {
            BillingHandler = new InAppBillingHandler(_activity);
            Phone.Current.Post(() => OnConnected?.Invoke());
        }
    }
}
