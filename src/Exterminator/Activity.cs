using Android.App;
using Android.OS;
using Engine;

namespace Exterminator
{
    /// <summary>
    /// The game's activity: creates the game and its billing helper, and passes ad and rating
    /// requests on to the store's services.
    /// </summary>
    public class Activity : Android.App.Activity
    {
        public GameEngine game;

        public InAppBillingHelper inAppHelper;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            game = new GameEngine();
            game.activity = this;
            inAppHelper = new InAppBillingHelper(this, game);
            // The layout is made for a 480x800 portrait screen.
            game.graphics.PreferredBackBufferWidth = 480;
            game.graphics.PreferredBackBufferHeight = 800;
            // A desktop without a graphics card (software GL under Xvfb) has no multisampled
            // window, and the device cannot be made with it.
            game.graphics.PreferMultiSampling = false;
            game.Components.Add(new DeviceScreen(game, this));
            game.Run();
        }

        public void ShowAd()
        {
            GooglePlay.Ads.Request("show");
        }

        public void HideAd()
        {
            GooglePlay.Ads.Request("hide");
        }

        public void RefreshAd()
        {
            GooglePlay.Ads.Request("refresh");
        }

        public void OpenRating()
        {
            GooglePlay.Store.Open("market://details?id=" + PackageName);
        }
    }
}
