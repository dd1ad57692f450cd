/*
 * Wraps the Xamarin in-app billing connection for a game that sells coin packs. StartSetup
 * connects to the billing service. Once connected, it wires the handler events and starts an
 * inventory query that fills _products. PurchaseProduct then buys a product by its index in that
 * list. The purchase callback adds coins to the player's data and consumes the purchase so the
 * pack can be bought again. Billing errors and a user cancel all take one path: the "shopcoin"
 * window is deactivated and an ErrorScene holding it is added to the game's windows.
 */
using Android.App;
using Android.OS;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.InAppBilling;
using Xamarin.InAppBilling.Utilities;
using Engine;
using Microsoft.Xna.Framework;
using Engine.Window;
using Scenes.Shop;

namespace Exterminator
{
    public class InAppBillingHelper
    {
        public InAppBillingServiceConnection _serviceConnection;
        /// <summary>
        /// Stays null until the inventory query started after connecting completes, and
        /// PurchaseProduct checks it before buying.
        /// </summary>
        public IList<Product> _products = null;
        /// <summary>
        /// Holds the last result of UpdatePurchasedItems and is read only inside that method.
        /// </summary>
        private IList<Purchase> purchases = null;
        private GameEngine theGame;
        private Android.App.Activity _activity;

        public InAppBillingHelper(Android.App.Activity activity, GameEngine pTheGame)
        {
            _activity = activity;
            theGame = pTheGame;
        }

        public void StartSetup()
        {                
            // Security.Unify assembles the license key from the four parts, with the index array
            // giving their order, and the result is handed to the connection below.
            string license = Security.Unify(new string[] {
                "YOUR_LICENSE_KEY_PART_1",
                "YOUR_LICENSE_KEY_PART_2",
                "YOUR_LICENSE_KEY_PART_3",
                "YOUR_LICENSE_KEY_PART_4" },
            new int[] { 0, 1, 2, 3 });

            _serviceConnection = new InAppBillingServiceConnection(_activity, license);
            // All handler wiring and the inventory query run only inside this callback, so
            // purchases cannot start until Connect has succeeded and the query has returned.
            _serviceConnection.OnConnected += () =>
                {
                    // Each error handler repeats the same three steps: find the "shopcoin" window,
                    // deactivate it, and add an ErrorScene whose Data points back to that window.
                    _serviceConnection.BillingHandler.OnGetProductsError += (int responseCode, Bundle ownedItems) =>
                    {
                        BaseWindow _baseWindow = theGame.FindWindowByID("shopcoin");
                        _baseWindow.DeactivateWindow(true);
                        theGame.Windows.Add(new ErrorScene(theGame, theGame.Services) { ID = "error", Data = _baseWindow});
                    };

                    //point of purchase
                    _serviceConnection.BillingHandler.OnProductPurchased += BillingHandler_OnProductPurchased;

                    _serviceConnection.BillingHandler.OnUserCanceled += BillingHandler_OnUserCanceled;

                    _serviceConnection.BillingHandler.OnInvalidOwnedItemsBundleReturned += (Bundle ownedItems) =>
                    {
                        BaseWindow _baseWindow = theGame.FindWindowByID("shopcoin");
                        _baseWindow.DeactivateWindow(true);
                        theGame.Windows.Add(new ErrorScene(theGame, theGame.Services) { ID = "error", Data = _baseWindow });
                    };
                    _serviceConnection.BillingHandler.OnProductPurchasedError += (int responseCode, string sku) =>
                    {
                        BaseWindow _baseWindow = theGame.FindWindowByID("shopcoin");
                        _baseWindow.DeactivateWindow(true);
                        theGame.Windows.Add(new ErrorScene(theGame, theGame.Services) { ID = "error", Data = _baseWindow });
                    };

                    _serviceConnection.BillingHandler.InAppBillingProcesingError += (message) =>
                    {
                        BaseWindow _baseWindow = theGame.FindWindowByID("shopcoin");
                        _baseWindow.DeactivateWindow(true);
                        theGame.Windows.Add(new ErrorScene(theGame, theGame.Services) { ID = "error", Data = _baseWindow });
                    };
                    
                    // Not awaited, so the callback returns at once and _products is set later,
                    // when the query finishes.
                    GetInventory();
                };

            // Connect starts the binding, and the OnConnected handler above runs afterwards.
            _serviceConnection.Connect();
        }

        /// <summary>
        /// A user cancel is handled exactly like a billing error, putting the error scene over the
        /// deactivated shop window.
        /// </summary>
        private void BillingHandler_OnUserCanceled()
        {
            BaseWindow _baseWindow = theGame.FindWindowByID("shopcoin");
            _baseWindow.DeactivateWindow(true);
            theGame.Windows.Add(new ErrorScene(theGame, theGame.Services) { ID = "error", Data = _baseWindow });
        }

        /// <summary>
        /// Grants coins by matching the product id, then consumes the purchase.
        /// </summary>
        void BillingHandler_OnProductPurchased(int response, Purchase purchase, string purchaseData, string purchaseSignature)
        {
            if (purchase != null && purchase.ProductId != null )
            {
                // Ids are matched by substring in order 1 to 4, and the first hit wins; for
                // example, "exterminatorgamecoins3" misses the first two checks and adds 150000
                // coins.
                if (purchase.ProductId.IndexOf("exterminatorgamecoins1") != -1)
                {
                    theGame.PlaySound(theGame.engineContent.FindSoundById("snd_cash").SoundEffect, 1f);
                    theGame.PlayerData.ApplyCoins(10000);
                    theGame.PlayerData.IsHasPurchase = true;
                    theGame.PlayerData.SetData();
                }
                else if (purchase.ProductId.IndexOf("exterminatorgamecoins2") != -1)
                {
                    theGame.PlaySound(theGame.engineContent.FindSoundById("snd_cash").SoundEffect, 1f);
                    theGame.PlayerData.ApplyCoins(50000);
                    theGame.PlayerData.IsHasPurchase = true;
                    theGame.PlayerData.SetData();
                }
                else if (purchase.ProductId.IndexOf("exterminatorgamecoins3") != -1)
                {
                    theGame.PlaySound(theGame.engineContent.FindSoundById("snd_cash").SoundEffect, 1f);
                    theGame.PlayerData.ApplyCoins(150000);
                    theGame.PlayerData.IsHasPurchase = true;
                    theGame.PlayerData.SetData();
                }
                else if (purchase.ProductId.IndexOf("exterminatorgamecoins4") != -1)
                {
                    theGame.PlaySound(theGame.engineContent.FindSoundById("snd_cash").SoundEffect, 1f);
                    theGame.PlayerData.ApplyCoins(1000000);
                    theGame.PlayerData.IsHasPurchase = true;
                    theGame.PlayerData.SetData();
                }

                // Runs even when no branch matched, as long as the purchase and its id are
                // non-null.
                _serviceConnection.BillingHandler.ConsumePurchase(purchase);
            }
        }

        /// <summary>
        /// Fetches owned products and consumes only the first one, if there is any.
        /// </summary>
        public void UpdatePurchasedItems()
        {
            purchases = _serviceConnection.BillingHandler.GetPurchases(ItemType.Product);
            if (purchases != null && purchases.Count > 0)
            {
                _serviceConnection.BillingHandler.ConsumePurchase(purchases[0]);
            }
        }

        async Task GetInventory()
        {
            var productIds = new List<String> {
                "exterminatorgamecoins1",
                "exterminatorgamecoins2",
                "exterminatorgamecoins3",
                "exterminatorgamecoins4" };

            // The list returned for the four coin-pack ids becomes the source that PurchaseProduct
            // indexes into.
            _products = await _serviceConnection.BillingHandler.QueryInventoryAsync(productIds, ItemType.Product);
        }
        
        /// <summary>
        /// pInx is an index into _products, and the method does nothing while _products is still
        /// null.
        /// </summary>
        public void PurchaseProduct(int pInx)
        {
            if (_products != null)
            {
                // Consuming a leftover owned item first clears it so the store can sell a product
                // again.
                UpdatePurchasedItems();
                _serviceConnection.BillingHandler.BuyProduct(_products[pInx]);
            }
        }
    }
}
