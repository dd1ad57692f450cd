/*
 * Tests the main menu through a GameHost, often in two runs that share one save folder: the first
 * run changes state by taps, and the second, started on the same folder, checks what was kept.
 * Windows are looked up by ID or by the type of the window on top.
 */
using System;
using Engine;
using Engine.Window;
using Scenes;
using Scenes.Windows;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main menu's jobs: settings, the daily gift, rating, and the way to a level.</summary>
    public class MenuTests
    {
        [Fact]
        public void SettingsChangeSoundMusicAndLanguageAtOnceAndKeepThemAfterARestart()
        {
            // Keeps the first host's save folder so the second host can read what the first one
            // wrote.
            string folder;
            // A host with no callback starts without prepared saves, and the settings window opens
            // by itself.
            using (GameHost host = new GameHost())
            {
                folder = host.SaveFolder;
                host.WaitUntil(() => host.Game.FindWindowByID("settings") != null);
                BaseWindow settings = host.Window("settings");
                host.Tap(settings, "btnSound");
                host.Tap(settings, "btnMusic");
                // One step left from the starting language lands on DE, and the texts change
                // before submit is pressed.
                host.Tap(settings, "btnLeft");
                Assert.Equal(Language.PLAY[Language.GetLangIndex("DE"), 1], host.Run(() => host.Game.gameSetting.Language.MSG_PLAY));
                host.Tap(settings, "btnSubmit");
                host.WaitUntil(() => host.Game.FindWindowByID("settings") == null);
                Assert.Equal(Language.PLAY[Language.GetLangIndex("DE"), 1], host.Run(() => host.Window("main").FindButtonByID("btnPlay").Caption));
            }
            // The host restarts on the saved folder with no callback.
            using (GameHost host = new GameHost(null, folder))
            {
                host.Frames(80);
                // Once a language has been saved, the settings window does not open on start.
                Assert.Null(host.Window("settings"));
                Assert.True(host.Run(() => host.Game.gameSetting.Lang == "DE" && !host.Game.gameSetting.IsSound && !host.Game.gameSetting.IsMusic));
                Assert.Equal(Language.PLAY[Language.GetLangIndex("DE"), 1], host.Run(() => host.Game.gameSetting.Language.MSG_PLAY));
                // A language looked at and closed without submit is not kept.
                BaseWindow main = host.Window("main");
                host.Tap(main, "btnSetting");
                host.WaitUntil(() => host.Game.FindWindowByID("settings") != null);
                BaseWindow settings = host.Window("settings");
                // Steps to another language, but closing without submit leaves the DE texts in
                // place.
                host.Tap(settings, "btnRight");
                host.Tap(settings, "btnClose");
                Assert.Equal(Language.PLAY[Language.GetLangIndex("DE"), 1], host.Run(() => host.Game.gameSetting.Language.MSG_PLAY));
            }
        }
    
        [Fact]
        public void TheDailyGiftIsOfferedOnceADayAndItsCoinsAreKept()
        {
            string folder;
            int coins;
            // The last gift was taken on a day whose number is above today's: late last year.
            using (GameHost host = new GameHost(GameHost.Returning((settings, player) => settings.LastDayOfYear = DateTime.Today.DayOfYear + 1)))
            {
                folder = host.SaveFolder;
                coins = host.Run(() => host.Game.PlayerData.GetCoins());
                host.WaitUntil(() => host.Top() is DailyGiftWindow, 30);
                // Whichever gift is taken, the amount has to be one of 300, 500 or 700 coins.
                host.Tap(host.Top(), "dgb3");
                host.WaitUntil(() => host.Top() is MainScene, 30);
                int gift = host.Run(() => host.Game.PlayerData.GetCoins()) - coins;
                Assert.Contains(gift, new[] { 300, 500, 700 });
                coins += gift;
            }
            using (GameHost host = new GameHost(null, folder))
            {
                BaseWindow main = host.Window("main");
                // Waits for the play button to reach X 90, which the tests use as the sign that
                // the menu has settled, then checks that no gift is offered a second time on the
                // same day.
                host.WaitUntil(() => main.FindButtonByID("btnPlay").Rectangle.X == 90);
                host.Frames(10);
                Assert.True(host.Top() is MainScene);
                Assert.Equal(coins, host.Run(() => host.Game.PlayerData.GetCoins()));
            }
        }

        [Fact]
        public void RateOpensTheStorePageOfTheApp()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                BaseWindow main = host.Window("main");
                // Printed returns the output written while the tap runs.
                string printed = host.Printed(() => host.Tap(main, "btnVote"));
                Assert.Contains("store: open market://details?id=exterminator", printed);
            }
        }

        [Fact]
        public void AStageOpensWhenTheLastLevelOfTheOneBeforeIsPassedAndTheMapOpensLevelsInTurn()
        {
            // A-1 to A-3 are passed and A-5 has been played but not passed.
            using (GameHost host = new GameHost(GameHost.Returning((settings, player) =>
            {
                for (int i = 1; i <= 3; i++)
                    settings.SaveLevel("A", i, true);
                settings.SaveLevel("A", 5, false);
            })))
            {
                BaseWindow main = host.Window("main");
                host.WaitUntil(() => main.FindButtonByID("btnPlay").Rectangle.X == 90);
                host.Tap(main, "btnPlay");
                host.WaitUntil(() => host.Top() is StageScene);
                StageScene stages = (StageScene)host.Top();
                host.Tap(stages, "btnNext");
                // Stage B stays locked because A-21, the last level of stage A, is not passed.
                Assert.True(host.Run(() => (bool)typeof(StageScene).GetField("isstagelocked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(stages)));
                host.Tap(stages, "btnPlay");
                host.WaitUntil(() => host.Top() is LevelMapSecene);
                // Level 1 of a locked stage cannot be opened.
                Assert.False(host.Run(() => host.Top().FindButtonByID("btnlevel_1").IsEnabled));
                host.Tap(host.Top(), "btnClose");
                host.WaitUntil(() => host.Top() is StageScene);
                host.Tap(stages, "btnPrev");
                host.Tap(stages, "btnPlay");
                host.WaitUntil(() => host.Top() is LevelMapSecene);
                BaseWindow map = host.Top();
                bool[] open = host.Run(() => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(1, 6), i => map.FindButtonByID("btnlevel_" + i).IsEnabled)));
                // Levels 1 to 3 are passed and 4 is the next one to play, so all four are open.
                // Level 5 is closed even though it was played, because level 4 before it is not
                // passed.
                Assert.Equal(new[] { true, true, true, true, false, false }, open);
            }
        }
    }
}
