// Stand-in for Google Play billing (Xamarin.InAppBilling). It connects at once and lists the
// products asked for with placeholder prices, but no purchase ever goes through: every purchase
// ends as cancelled by the user. Nothing is owned. Only a test may complete a purchase, through
// BillingHandler.CompletePurchase.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;

namespace Xamarin.InAppBilling
{
    public static class ItemType
    {
        public const string Product = "inapp";
    }

    public class Product
    {
        public string ProductId { get; set; }

        public string Price { get; set; }
    }

    public class Purchase
    {
        public string ProductId { get; set; }
    }

    public class InAppBillingServiceConnection
    {
        public InAppBillingServiceConnection(Android.App.Activity activity, string publicKey)
        {
            BillingHandler = new BillingHandler();
        }

        public event Action OnConnected;

        public BillingHandler BillingHandler { get; private set; }

        public void Connect()
        {
            if (OnConnected != null)
                OnConnected();
        }
    }

    public class BillingHandler
    {
        public event Action<int, Bundle> OnGetProductsError;
        public event Action<int, Purchase, string, string> OnProductPurchased;
        public event Action OnUserCanceled;
        public event Action<Bundle> OnInvalidOwnedItemsBundleReturned;
        public event Action<int, string> OnProductPurchasedError;
        public event Action<string> InAppBillingProcesingError;

        public Task<IList<Product>> QueryInventoryAsync(IList<string> skuList, string itemType)
        {
            IList<Product> products = new List<Product>();
            for (int i = 0; i < skuList.Count; i++)
                products.Add(new Product { ProductId = skuList[i], Price = "$" + (i + 1) + ".00" });
            return Task.FromResult(products);
        }

        public IList<Purchase> GetPurchases(string itemType)
        {
            return new List<Purchase>();
        }

        public void BuyProduct(Product product)
        {
            Console.WriteLine("billing: " + product.ProductId + " not bought");
            if (OnUserCanceled != null)
                OnUserCanceled();
        }

        public bool ConsumePurchase(Purchase purchase)
        {
            return true;
        }

        /// <summary>For tests only: reports the purchase as made.</summary>
        public void CompletePurchase(Purchase purchase)
        {
            if (OnProductPurchased != null)
                OnProductPurchased(0, purchase, "", "");
        }
    }
}

namespace Xamarin.InAppBilling.Utilities
{
    public static class Security
    {
        /// <summary>Would put the hidden licence key back together; the stand-in does not.</summary>
        public static string Unify(string[] element, int[] offset)
        {
            return string.Empty;
        }
    }
}
