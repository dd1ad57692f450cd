/*
 * Drives the game through a GameHost to check the shop screens: getting from the main menu through
 * the shop hub into each category and back, purchases in the turret, tank, bomb and extra shops,
 * the coin pack screen, and when ads are shown. Rich builds a setup that fixes the balance at
 * 100000 coins, so each purchase check is that baseline minus the prices charged so far. OpenShop
 * taps from the main window to the hub and then into one category, and returns whatever scene ends
 * up on top. Player data checks go through host.Run, and a WaitUntil follows each tap that must
 * finish a scene change before the next step.
 */
using System;
using Engine;
using Engine.Window;
using Scenes;
using Scenes.Shop;
using Xunit;

namespace Game.Tests
{
    /// <summary>The shops, reached from the main menu, and buying coins.</summary>
    public class ShopTests
    {
        /// <summary>
        /// Builds the setup action for a GameHost through GameHost.Returning; pChange, when given,
        /// runs after the balance is set, so a test can change more player data on top of the fixed
        /// coins.
        /// </summary>
        private static Action Rich(Action<GameSettings, PlayerData> pChange = null)
        {
            return GameHost.Returning((settings, player) =>
            {
                // Adds the difference to the saved balance so it lands on exactly 100000; for
                // example, a save holding 2500 coins gets 97500 added. The later Assert.Equal
                // lines subtract prices from this number.
                player.ApplyCoins(100000 - player.GetCoins());
                if (pChange != null)
                    pChange(settings, player);
            });
        }

        /// <summary>
        /// Returns the scene that replaced the hub, not the hub itself, so the caller's taps reach
        /// the category shop.
        /// </summary>
        private static BaseWindow OpenShop(GameHost host, string pCategory)
        {
            BaseWindow main = host.Window("main");
            host.Tap(main, "btnShop");
            host.WaitUntil(() => host.Top() is ShopMainScene);
            BaseWindow hub = host.Top();
            host.Tap(hub, pCategory);
            // Waits for any change of the top window rather than a given type, so one helper
            // serves every category button.
            host.WaitUntil(() => host.Top() != hub);
            return host.Top();
        }

        private static int Coins(GameHost host)
        {
            return host.Run(() => host.Game.PlayerData.GetCoins());
        }

        [Fact]
        public void TheShopHubOpensEachShopAndTakesThePlayerBack()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                BaseWindow main = host.Window("main");
                host.Tap(main, "btnShop");
                host.WaitUntil(() => host.Top() is ShopMainScene);
                BaseWindow hub = host.Top();
                // Each pair is a hub button and the scene type it must open; closing each shop
                // must bring the hub back before the next button is tapped.
                foreach (Tuple<string, Type> shop in new[] { Tuple.Create("btnTurrets", typeof(TurretShopSene)), Tuple.Create("btnTanks", typeof(TankShopScene)),
                    Tuple.Create("btnBombs", typeof(BombShopScene)), Tuple.Create("btnOthers", typeof(ExtraShopScene)), Tuple.Create("btnBuyCoin", typeof(ShopCoinScene)) })
                {
                    host.Tap(hub, shop.Item1);
                    host.WaitUntil(() => host.Top().GetType() == shop.Item2);
                    host.Tap(host.Top(), "btnClose");
                    host.WaitUntil(() => host.Top() == hub);
                }
                // After all five shops the hub's own close button must return to the main window.
                host.Tap(hub, "btnClose");
                host.WaitUntil(() => host.Top() == main);
            }
        }

        [Fact]
        public void TheTurretShopUnlocksBuysAmmoUpgradesAndEquipsAndKeepsIt()
        {
            string folder;
            using (GameHost host = new GameHost(Rich()))
            {
                // Kept so the second host below can open the same save and check what was stored.
                folder = host.SaveFolder;
                BaseWindow shop = OpenShop(host, "btnTurrets");
                host.Tap(shop, "btn_t1_unlock");
                // 1500 is the price of unlocking turret 1, and the next checks keep subtracting
                // from it: 150 for ammo and 1000 for the upgrade.
                Assert.Equal(100000 - 1500, Coins(host));
                host.Tap(shop, "btn_t1_ammo");
                Assert.Equal(120, host.Run(() => host.Game.PlayerData.Turrets[1].Amount));
                Assert.Equal(100000 - 1500 - 150, Coins(host));
                host.Tap(shop, "btn_t1_upgrade");
                Assert.Equal(2, host.Run(() => host.Game.PlayerData.Turrets[1].Level));
                Assert.Equal(100000 - 1500 - 150 - 1000, Coins(host));
                host.Tap(shop, "btn_t1_eq");
                Assert.Equal(1, host.Run(() => host.Game.PlayerData.SelectedTurretSecondIndex));
                // Too few coins: nothing changes.
                host.Run(() => host.Game.PlayerData.DecreaseCoins(host.Game.PlayerData.GetCoins() - 100));
                host.Tap(shop, "btn_t1_upgrade");
                Assert.Equal(2, host.Run(() => host.Game.PlayerData.Turrets[1].Level));
                Assert.Equal(100, Coins(host));
            }
            // A null setup and the same folder start a second game on the first one's save, so the
            // checks below pass only if the unlock, level, ammo and equip choice were stored.
            using (GameHost host = new GameHost(null, folder))
            {
                Assert.True(host.Run(() => host.Game.PlayerData.TurretUnlockStatus[1] && host.Game.PlayerData.Turrets[1].Level == 2
                    && host.Game.PlayerData.Turrets[1].Amount == 120 && host.Game.PlayerData.SelectedTurretSecondIndex == 1));
            }
        }

        [Fact]
        public void TheTankShopUnlocksUpgradesAndEquipsATank()
        {
            using (GameHost host = new GameHost(Rich()))
            {
                BaseWindow shop = OpenShop(host, "btnTanks");
                // Moves the view to the next tank, which is tank 1, the one every following check
                // reads.
                host.Tap(shop, "btnNext");
                host.Tap(shop, "btnUnlock");
                Assert.True(host.Run(() => host.Game.PlayerData.TankUnlockStatus[1] && host.Game.PlayerData.Tanks[1].Level == 1));
                Assert.Equal(100000 - 6000, Coins(host));
                // Stored before the upgrade so the check after it can require both values to have
                // risen.
                float speed = host.Run(() => host.Game.PlayerData.Tanks[1].Speed), life = host.Run(() => host.Game.PlayerData.Tanks[1].MaxLife);
                host.Tap(shop, "btnUpgrade");
                Assert.Equal(2, host.Run(() => host.Game.PlayerData.Tanks[1].Level));
                Assert.Equal(100000 - 6000 - 3000, Coins(host));
                Assert.True(host.Run(() => host.Game.PlayerData.Tanks[1].Speed > speed && host.Game.PlayerData.Tanks[1].MaxLife > life));
                host.Tap(shop, "btnEq");
                Assert.Equal(1, host.Run(() => host.Game.PlayerData.SelectedTankIndex));
            }
        }

        [Fact]
        public void TheBombShopUnlocksAndSellsBombsUpToTen()
        {
            // Starts with 9 of bomb 0, so one purchase reaches the limit of 10 and the button must
            // then turn off.
            using (GameHost host = new GameHost(Rich((settings, player) => player.Bombs[0] = 9)))
            {
                BaseWindow shop = OpenShop(host, "btnBombs");
                host.Tap(shop, "btn_t1_unlock");
                Assert.True(host.Run(() => host.Game.PlayerData.BombUnlockedState[1]));
                Assert.Equal(100000 - 500, Coins(host));
                host.Tap(shop, "btn_t1_ammo");
                Assert.Equal(1, host.Run(() => host.Game.PlayerData.Bombs[1]));
                Assert.Equal(100000 - 500 - 150, Coins(host));
                host.Tap(shop, "btn_t0_ammo");
                Assert.Equal(10, host.Run(() => host.Game.PlayerData.Bombs[0]));
                Assert.False(host.Run(() => shop.FindButtonByID("btn_t0_ammo").IsEnabled));
            }
        }

        [Fact]
        public void TheExtrasShopUnlocksAndSellsExtras()
        {
            using (GameHost host = new GameHost(Rich()))
            {
                BaseWindow shop = OpenShop(host, "btnOthers");
                host.Tap(shop, "btn_t1_unlock");
                Assert.True(host.Run(() => host.Game.PlayerData.OtherUnlockedState[1]));
                Assert.Equal(100000 - 1500, Coins(host));
                host.Tap(shop, "btn_t1_ammo");
                Assert.Equal(1, host.Run(() => host.Game.PlayerData.Others[1]));
                Assert.Equal(100000 - 1500 - 300, Coins(host));
            }
        }

        [Fact]
        public void BuyingCoinsShowsThePacksButEndsInTheErrorScreenWithoutCoins()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                int coins = Coins(host);
                BaseWindow main = host.Window("main");
                host.Tap(main, "btnBuyCoin");
                host.WaitUntil(() => host.Top() is ShopCoinScene);
                BaseWindow shop = host.Top();
                // Waits until the last pack button is enabled before reading the captions, so the
                // check runs on the loaded captions.
                host.WaitUntil(() => shop.FindButtonByID("btn4").IsEnabled);
                Assert.DoesNotContain("--", host.Run(() => shop.FindButtonByID("btn1").Caption + shop.FindButtonByID("btn4").Caption));
                host.Tap(shop, "btn2");
                // A pack tap here leads to the error scene; the checks after closing it require
                // that no coins were added and no purchase was recorded.
                host.WaitUntil(() => host.Top() is ErrorScene);
                host.Tap(host.Top(), "btnClose");
                host.WaitUntil(() => host.Top() == shop);
                Assert.Equal(coins, Coins(host));
                Assert.False(host.Run(() => host.Game.PlayerData.IsHasPurchase));
            }
        }

        [Fact]
        public void AMadePurchaseAddsThePacksCoinsIsSavedAndStopsTheAds()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                int coins = Coins(host);
                host.Tap(host.Window("main"), "btnBuyCoin");
                host.WaitUntil(() => host.Top() is ShopCoinScene);
                // Calls the billing handler's CompletePurchase directly with a Purchase for one
                // product id, without tapping a pack button, and expects that pack to add 50000
                // coins.
                host.Run(() => host.Activity.inAppHelper._serviceConnection.BillingHandler.CompletePurchase(
                    new Xamarin.InAppBilling.Purchase { ProductId = "exterminatorgamecoins2" }));
                Assert.Equal(coins + 50000, Coins(host));
                // The second check runs after GetData, so the purchase flag and the new balance
                // must still hold after that call.
                host.Run(() => host.Game.PlayerData.GetData());
                Assert.True(host.Run(() => host.Game.PlayerData.IsHasPurchase && host.Game.PlayerData.GetCoins() == coins + 50000));
                // Printed returns the output written while the action runs; six CheckInsAds calls
                // must print no ad line once a purchase exists.
                string printed = host.Printed(() => host.Run(() =>
                {
                    for (int i = 0; i < 6; i++)
                        host.Game.CheckInsAds();
                }));
                Assert.DoesNotContain("ads: show", printed);
            }
        }

        [Fact]
        public void WithoutAPurchaseEveryThirdLevelEndShowsAnAd()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                string printed = host.Printed(() => host.Run(() =>
                {
                    for (int i = 0; i < 6; i++)
                        host.Game.CheckInsAds();
                }));
                // Split yields one more piece than there are separators, so two "ads: show" lines
                // give three pieces, and six calls must show exactly two ads.
                Assert.Equal(2, printed.Split("ads: show").Length - 1);
            }
        }
    }
}
