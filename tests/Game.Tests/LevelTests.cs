/*
 * Drives whole levels through a GameHost the way a player would: each test starts a level, presses
 * and releases touch points for the tank's buttons, taps named buttons on the scene's windows, and
 * waits on state read inside host.Run. Private WorldScene fields such as the level-end,
 * turret-panel and pause windows are reached by reflection through Part. ChaseAndFire makes one
 * automated move, and PlayToEnd repeats it until the level-end window shows, within a 300-second
 * wall-clock limit. Progress and stock are prepared through the settings-and-player callback given
 * to GameHost.Returning, so each test sets up only what it needs.
 */
using System;
using System.Reflection;
using Engine;
using Engine.Objects;
using Engine.Objects.Enemies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Engine.Objects.Player;
using Scenes.Windows;
using Plane = Engine.Objects.Enemies.Plane;
using Scenes;
using Xunit;

namespace Game.Tests
{
    /// <summary>The jobs of a level, each started from the main menu and played by touch.</summary>
    public class LevelTests
    {
        /// <summary>
        /// Screen points of the on-screen left, right and fire buttons. The tests press these
        /// points instead of calling the tank's input code, so if the HUD layout moves, these
        /// points must move with it.
        /// </summary>
        private static readonly Vector2 LeftButton = new Vector2(56, 680), RightButton = new Vector2(165, 680), FireButton = new Vector2(417, 665);

        /// <summary>
        /// Reads the private instance field pField of scene inside host.Run and casts it to T. An
        /// unknown name makes GetField return null and the GetValue call throw, so the names must
        /// match WorldScene's fields exactly.
        /// </summary>
        private static T Part<T>(GameHost host, WorldScene scene, string pField)
        {
            return host.Run(() => (T)typeof(WorldScene).GetField(pField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene));
        }

        /// <summary>
        /// The level's end window from the field wnd_levelend. It is read before the level ends and
        /// then polled through IsVisible and IsVictory.
        /// </summary>
        public static LevelEndWindow LevelEnd(GameHost host, WorldScene scene)
        {
            return Part<LevelEndWindow>(host, scene, "wnd_levelend");
        }

        /// <summary>
        /// The turret panel, on which the tests tap the turret, bomb, extra and helper buttons by
        /// their IDs.
        /// </summary>
        public static TurretSelectionWindow Panel(GameHost host, WorldScene scene)
        {
            return Part<TurretSelectionWindow>(host, scene, "wnd_turretpanel");
        }

        /// <summary>
        /// Counts objects of type T that are active and not IsNasted. Unlike ChaseAndFire's
        /// targets, objects that have died but are still active are counted here.
        /// </summary>
        private static int Count<T>(GameHost host, WorldScene scene) where T : GameObject
        {
            return host.Run(() => System.Linq.Enumerable.Count(scene.gameObject, o => o is T && o.IsActive && !o.IsNasted));
        }

        /// <summary>
        /// Returns the display-space position of the physics body for the four kinds of object the
        /// tests chase. Any other object gets (-1, -1000), and ChaseAndFire rejects that point
        /// through both its X and its Y test.
        /// </summary>
        private static Vector2 At(GameObject pObject)
        {
            FarseerPhysics.Dynamics.Body body = pObject is Soldier ? ((Soldier)pObject).body : pObject is Plane ? ((Plane)pObject).body
                : pObject is HelicTransport ? ((HelicTransport)pObject).body : pObject is ItemGift ? ((ItemGift)pObject).body : null;
            // ConvertUnits turns Farseer's simulation units into display units so the result can
            // be compared with player.Position.X.
            return body == null ? new Vector2(-1, -1000) : FarseerPhysics.ConvertUnits.ToDisplayUnits(body.Position);
        }

        /// <summary>One move of a player: the tank drives under the lowest live object that
        /// pTarget picks and fires.</summary>
        private static void ChaseAndFire(GameHost host, WorldScene scene, Func<GameObject, bool> pTarget)
        {
            // These moves come a frame at a time, slower than a hand, and may leave soldiers
            // alone, so the tank is healed to see the level through.
            host.Run(() => scene.player.ActualLife = scene.player.TotalLife);
            // Keeps the candidate with the greatest Y, which is the lowest one on the screen, and
            // counts only objects with Y above 0. For example, with targets at Y 120 and Y 300 the
            // one at 300 wins; a lone target at Y -50 is skipped, which leaves (-1, -1000). Null
            // slots in gameObject are passed over.
            Vector2 target = host.Run(() =>
            {
                Vector2 lowest = new Vector2(-1, -1000);
                foreach (GameObject o in scene.gameObject)
                    if (o != null && o.IsActive && !o.IsDied && !o.IsNasted && pTarget(o) && At(o).Y > Math.Max(lowest.Y, 0))
                        lowest = At(o);
                return lowest;
            });
            float x = host.Run(() => scene.player.Position.X);
            // Fire is released before each move, so every move begins with a new press instead of
            // one touch held across moves.
            host.Release(FireButton);
            // The tank only moves when there is a target more than 10 pixels to either side;
            // inside that band it just fires. For example, with the target at X 400 and the tank
            // at 395 there is no move, but with the tank at 300 the right button is held for 2
            // frames.
            if (target.X >= 0 && Math.Abs(target.X - x) > 10)
            {
                Vector2 button = target.X < x ? LeftButton : RightButton;
                host.Press(button);
                host.Frames(2);
                host.Release(button);
            }
            // Fire then stays held for 4 frames and is still down when the method returns; the
            // next move or the caller releases it.
            host.Press(FireButton);
            host.Frames(4);
        }

        /// <summary>Plays like a player until the level ends, chasing the lowest enemy.</summary>
        public static LevelEndWindow PlayToEnd(GameHost host, WorldScene scene, Action pWatch = null)
        {
            // The same window object is polled on every pass, so it must not be replaced while the
            // level runs.
            LevelEndWindow end = LevelEnd(host, scene);
            // A wall-clock limit: if 300 seconds pass without the end window showing, the Assert
            // inside the loop fails the test.
            DateTime stop = DateTime.Now.AddSeconds(300);
            while (!host.Run(() => end.IsVisible))
            {
                Assert.True(DateTime.Now < stop, "The level did not end.");
                // pWatch runs before every move, so a caller can sample the scene while the level
                // is played.
                if (pWatch != null)
                    pWatch();
                // Every live object counts as a target here, so the tank always heads for the
                // lowest one.
                ChaseAndFire(host, scene, o => true);
            }
            // Releases the fire button still held by the last move, so no touch stays down after
            // the level ends.
            host.Release(FireButton);
            return end;
        }

        /// <summary>
        /// Covers driving right and left by at least 20 pixels each way, coming to rest, and
        /// emptying and refilling the magazine of the first turret.
        /// </summary>
        [Fact]
        public void TheTankMovesWithTheButtonsAndFiresAndReloads()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                WorldScene scene = host.StartLevel("A", 1);
                float start = host.Run(() => scene.player.Position.X);
                host.Press(RightButton);
                host.WaitUntil(() => scene.player.Position.X > start + 20, 10);
                host.Release(RightButton);
                float right = host.Run(() => scene.player.Position.X);
                host.Press(LeftButton);
                host.WaitUntil(() => scene.player.Position.X < right - 20, 10);
                host.Release(LeftButton);
                // Idle, the tank comes to a stop.
                host.WaitUntil(() => Math.Abs(scene.player.wheel1.LinearVelocity.X) < 0.01f && Math.Abs(scene.player.body.LinearVelocity.X) < 0.05f, 10);

                // The turret data is captured once, and the same object is read again after the
                // reload.
                TurretData turret = host.Run(() => scene.player.Turret.turret);
                host.Press(FireButton);
                // Holds fire until the shot counter reaches the magazine size FireCount.
                host.WaitUntil(() => scene.player.Turret._firecnt >= turret.FireCount);
                host.Release(FireButton);
                // The magazine is empty: it reloads, and the unlimited turret keeps its -1.
                host.WaitUntil(() => scene.player.Turret._firecnt == 0);
                Assert.Equal(-1, turret.Amount);
            }
        }
    
        /// <summary>
        /// Plays level A-1 to its end and expects both a victory and a wave manager that reports
        /// all waves complete.
        /// </summary>
        [Fact]
        public void ALevelIsWonWhenItsWavesAreOverAndNoEnemyIsLeft()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                WorldScene scene = host.StartLevel("A", 1);
                LevelEndWindow end = PlayToEnd(host, scene);
                Assert.True(host.Run(() => end.IsVictory && scene.wavemanager.IsComplete));
            }
        }

        [Fact]
        public void AtNoLifeTheTankExplodesAndTheDefeatScreenFollows()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                WorldScene scene = host.StartLevel("A", 1);
                // Hitting for the whole ActualLife brings the tank to zero in one call.
                host.Run(() => scene.player.Hit(scene.player.ActualLife));
                // The defeat flag is raised before the window appears, so the test waits for the
                // flag first and then for the window.
                host.WaitUntil(() => scene.startDefeatMode);
                LevelEndWindow end = LevelEnd(host, scene);
                host.WaitUntil(() => end.IsVisible);
                Assert.False(host.Run(() => end.IsVictory));
            }
        }
    
        [Fact]
        public void TheTurretButtonsSwitchToTheEquippedTurretsWhichUseTheirAmmo()
        {
            // Unlocks turret index 2 at level 1 with 30 rounds and makes it the second selection,
            // which puts it behind btnTurret2.
            using (GameHost host = new GameHost(GameHost.Returning((settings, player) =>
            {
                player.TurretUnlockStatus[2] = true;
                player.Turrets[2].Level = 1;
                player.Turrets[2].Amount = 30;
                player.SelectedTurretSecondIndex = 2;
            })))
            {
                WorldScene scene = host.StartLevel("A", 1);
                host.Tap(Panel(host, scene), "btnTurret2");
                // The test expects TurretNo 3 for the turret at index 2.
                Assert.True(host.Run(() => scene.player.Turret == scene.player.turret2 && scene.player.Turret.turret.TurretNo == 3));
                host.Press(FireButton);
                host.Frames(20);
                host.Release(FireButton);
                // After 20 frames of fire at least one round is spent, and the shots counted equal
                // the rounds used. For example, 24 rounds left means _firecnt is 6.
                int left = host.Run(() => scene.player.Turret.turret.Amount);
                Assert.InRange(left, 0, 29);
                Assert.Equal(30 - left, host.Run(() => scene.player.Turret._firecnt));
                host.Tap(Panel(host, scene), "btnTurret1");
                Assert.True(host.Run(() => scene.player.Turret == scene.player.turret1));
            }
        }

        /// <summary>
        /// Starts with two of bomb 0 and one of bomb 7.
        /// </summary>
        [Fact]
        public void BombsAreDroppedWhereTheBandIsTouchedOrActAtOnceAndUseTheStock()
        {
            using (GameHost host = new GameHost(GameHost.Returning((settings, player) =>
            {
                player.Bombs[0] = 2;
                player.Bombs[7] = 1;
            })))
            {
                WorldScene scene = host.StartLevel("A", 1);
                TurretSelectionWindow panel = Panel(host, scene);
                host.Tap(panel, "btnitemb0");
                // The first bomb button opens the drop band with selectedItemInx 1.
                Assert.True(host.Run(() => scene.isShowBombArea && scene.selectedItemInx == 1));
                // A tap inside the band drops one bomb, so the stock goes from 2 to 1 and one
                // ItemBomb appears.
                host.Tap(new Vector2(300, 550));
                Assert.Equal(1, host.Run(() => host.Game.PlayerData.Bombs[0]));
                Assert.Equal(1, Count<ItemBomb>(host, scene));
                // Two fingers at once drop the last bomb once, and the band closes.
                host.Frames(5);
                host.TwoFingers(TouchLocationState.Pressed, new Vector2(150, 550), new Vector2(350, 550));
                host.TwoFingers(TouchLocationState.Released, new Vector2(150, 550), new Vector2(350, 550));
                Assert.True(host.Run(() => host.Game.PlayerData.Bombs[0] == 0 && scene.selectedItemInx == -1 && !scene.isShowBombArea));
                // The nuke falls at once and hits every soldier on the screen.
                host.WaitUntil(() => Count<Soldier>(host, scene) > 0, 30);
                host.Tap(panel, "btnitemb7");
                Assert.Equal(0, host.Run(() => host.Game.PlayerData.Bombs[7]));
                host.WaitUntil(() => Count<Soldier>(host, scene) == 0, 10);
            }
        }

        /// <summary>
        /// Starts with two of extra 1, the shield, and one of extra 3, the wolf.
        /// </summary>
        [Fact]
        public void AnExtraRunsAloneForItsTimeAndItsIconBlinksAtTheEnd()
        {
            using (GameHost host = new GameHost(GameHost.Returning((settings, player) =>
            {
                player.Others[1] = 2;
                player.Others[3] = 1;
            })))
            {
                WorldScene scene = host.StartLevel("A", 1);
                TurretSelectionWindow panel = Panel(host, scene);
                host.Tap(panel, "btnitemo1");
                Assert.Equal(ExtraMode.emShield, host.Run(() => scene.activeExtraMode));
                Assert.Equal(1, host.Run(() => host.Game.PlayerData.Others[1]));
                float life = host.Run(() => scene.player.ActualLife);
                // While the shield runs, a hit of 10 leaves life unchanged.
                host.Run(() => scene.player.Hit(10));
                Assert.Equal(life, host.Run(() => scene.player.ActualLife));
                // A second extra waits for the first one to end.
                host.Tap(panel, "btnitemo3");
                // The second tap still spends the wolf's only unit, from 1 to 0 stock left...
                // rather, the stock stays at 1 while the shield is still running.
                Assert.Equal(1, host.Run(() => host.Game.PlayerData.Others[3]));
                // Cuts the shield's remaining private timer to 4, so the end of the extra and its
                // Tomato-coloured HUD icon arrive quickly.
                host.Run(() => typeof(WorldScene).GetField("wait_ExtrasTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scene, 4f));
                host.WaitUntil(() => (Color)typeof(WorldScene).GetField("hud_extracolor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene) == Color.Tomato);
                host.WaitUntil(() => scene.activeExtraMode == ExtraMode.emNone);
                // Once no extra is active, the wolf starts and one ItemWolf is in the scene.
                host.Tap(panel, "btnitemo3");
                Assert.Equal(ExtraMode.emWolf, host.Run(() => scene.activeExtraMode));
                Assert.Equal(1, Count<ItemWolf>(host, scene));
            }
        }

        [Fact]
        public void TanyaAndTheJeepArePaidFromTheLevelsCoinsOneAtATime()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                WorldScene scene = host.StartLevel("A", 1);
                TurretSelectionWindow panel = Panel(host, scene);
                host.Tap(panel, "btntanya");
                // With no coins added yet, this first tap does not bring Tanya in.
                Assert.False(host.Run(() => scene.IsTanyaActive));
                host.Run(() => scene.AddCoins(400));
                host.Tap(panel, "btntanya");
                Assert.True(host.Run(() => scene.IsTanyaActive));
                // Starting from 400 coins, 300 are left after Tanya comes in, so she costs 100.
                Assert.Equal(300, host.Run(() => scene.GetCoin()));
                Assert.Equal(1, Count<ItemTanya>(host, scene));
                // While Tanya is active, the jeep tap neither starts the jeep nor takes any coins.
                host.Tap(panel, "btnjeep");
                Assert.False(host.Run(() => scene.IsJeepActive));
                Assert.Equal(300, host.Run(() => scene.GetCoin()));
            }
        }

        [Fact]
        public void AShotGiftBoxGivesItsItemAndTheItemIsSaved()
        {
            // Marking A-3 as passed lets A-4 start; the item this test waits for is bomb index 4.
            using (GameHost host = new GameHost(GameHost.Returning((settings, player) => settings.SaveLevel("A", 3, true))))
            {
                WorldScene scene = host.StartLevel("A", 4);
                int before = host.Run(() => host.Game.PlayerData.Bombs[4]);
                DateTime stop = DateTime.Now.AddSeconds(120);
                // Shoots the lowest gift, parachute first, until the item box has been opened.
                while (host.Run(() => host.Game.PlayerData.Bombs[4]) == before)
                {
                    Assert.True(DateTime.Now < stop, "No item was won.");
                    ChaseAndFire(host, scene, o => o is ItemGift);
                }
                host.Release(FireButton);
                Assert.True(host.Run(() => host.Game.PlayerData.Bombs[4]) > before);
                // GetData reloads the player from the save, so the second check proves that the
                // item was written and not only held in memory.
                host.Run(() => host.Game.PlayerData.GetData());
                Assert.True(host.Run(() => host.Game.PlayerData.Bombs[4]) > before);
            }
        }

        [Fact]
        public void PauseStopsTheLevelAndResumesRestartsOrExitsToTheMap()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                WorldScene scene = host.StartLevel("A", 1);
                PauseWindow pause = Part<PauseWindow>(host, scene, "wnd_pausewind");
                // Pressing right for 20 frames must leave the position unchanged while the pause
                // window is open.
                host.Tap(scene, "btnControlPause");
                Assert.True(host.Run(() => pause.IsVisible));
                // Keeps the resume button's Y so the layout can be compared when the window opens
                // again.
                int resumeY = host.Run(() => pause.FindButtonByID("btnPlayNext").Rectangle.Y);
                Vector2 at = host.Run(() => scene.player.Position);
                host.Press(RightButton);
                host.Frames(20);
                host.Release(RightButton);
                Assert.Equal(at, host.Run(() => scene.player.Position));
                host.Tap(pause, "btnPlayNext");
                Assert.False(host.Run(() => pause.IsVisible));

                // Coins are added first so the restart can be seen to reset them to 0.
                host.Run(() => scene.AddCoins(50));
                host.Tap(scene, "btnControlPause");
                // Opened again, the buttons stand where they stood.
                Assert.Equal(resumeY, host.Run(() => pause.FindButtonByID("btnPlayNext").Rectangle.Y));
                host.Tap(pause, "btnRestart");
                Assert.Equal(0, host.Run(() => scene.GetCoin()));
                // After a restart the player exists again and the waves begin again at index 0.
                Assert.True(host.Run(() => scene.player != null && !scene.wavemanager.IsComplete && scene.wavemanager.ActiveWaveIndex == 0));

                // The pause window is read again after the restart, so the next taps go to
                // whatever window the field holds now.
                pause = Part<PauseWindow>(host, scene, "wnd_pausewind");
                host.Tap(scene, "btnControlPause");
                host.Tap(pause, "btnClose");
                // Closing from the pause window goes back to the level map, which has a window
                // with the ID lvl.
                host.WaitUntil(() => host.Game.FindWindowByID("lvl") != null && host.Top() is LevelMapSecene, 60);
            }
        }
    
        [Fact]
        public void TheLevelEndPaysTheCoinsAndTheFirstClearBonusAndNextGoesOn()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                WorldScene scene = host.StartLevel("A", 1);
                // The wallet is read before play, so the payout can be checked as a difference.
                int coins = host.Run(() => host.Game.PlayerData.GetCoins());
                LevelEndWindow end = PlayToEnd(host, scene);
                int collected = host.Run(() => scene.GetCoin());
                Assert.True(host.Run(() => end.IsVictory));
                // The first clear pays 350 + half the coins + 300 for stage A, the sum rounded to tens.
                int total = Engine.Helper.MathHelper.RoundCurrency(350 + collected / 2 + 300 + collected);
                Assert.Equal(coins + total, host.Run(() => host.Game.PlayerData.GetCoins()));
                // Clearing A-1 for the first time records it as passed and sets the player's Level
                // to 1.
                Assert.True(host.Run(() => host.Game.gameSetting.IsLevelPassed("A", 1) && host.Game.PlayerData.Level == 1));
                // Level 1 unlocks the first extra; the ad counter moves once, when its show ends.
                host.WaitUntil(() => end.FindButtonByID("btnPlayNext").IsEnabled);
                Assert.Equal(1, host.Run(() => host.Game.AdvertlessAccess));
                host.Tap(end, "btnPlayNext");
                // The next level has to be a new WorldScene with levelNo 2 and a player, not the
                // finished scene reused.
                host.WaitUntil(() => host.Game.FindWindowByID("worldlevel") is WorldScene next && next != scene && next.levelNo == 2 && next.player != null, 60);
            }
        }

        [Fact]
        public void AfterTheLastLevelOfAStageNextGoesToTheNextStage()
        {
            using (GameHost host = new GameHost(GameHost.Returning((settings, player) =>
            {
                // Marks A-1 through A-20 as passed so A-21, the last level of stage A, can be
                // started.
                for (int i = 1; i <= 20; i++)
                    settings.SaveLevel("A", i, true);
            })))
            {
                WorldScene scene = host.StartLevel("A", 21);
                // ExecuteVictory ends the level at once instead of playing it out.
                host.Run(() => scene.ExecuteVictory());
                host.Tap(LevelEnd(host, scene), "btnPlayNext");
                // After level 21 of A, the next level is level 1 of stage B.
                host.WaitUntil(() => host.Game.FindWindowByID("worldlevel") is WorldScene next && next.stageNo == "B" && next.levelNo == 1 && next.player != null, 60);
            }
        }

        [Fact]
        public void TheLevelEndRestartsClosesToTheMapOrOpensTheShop()
        {
            // Marking A-1 as passed lets A-2 start.
            using (GameHost host = new GameHost(GameHost.Returning((settings, player) => settings.SaveLevel("A", 1, true))))
            {
                WorldScene scene = host.StartLevel("A", 2);
                host.Run(() => scene.player.Hit(scene.player.ActualLife));
                LevelEndWindow end = LevelEnd(host, scene);
                host.WaitUntil(() => end.IsVisible);
                // After a defeat the next-level button is hidden.
                Assert.False(host.Run(() => end.FindButtonByID("btnPlayNext").IsVisible));
                host.Tap(end, "btnRestart");
                // LevelEnd is read again on every poll, because after the restart the field can
                // hold a different window.
                host.WaitUntil(() => scene.player != null && scene.player.ActualLife > 0 && !LevelEnd(host, scene).IsVisible);

                host.Run(() => scene.player.Hit(scene.player.ActualLife));
                end = LevelEnd(host, scene);
                host.WaitUntil(() => end.IsVisible);
                host.Tap(end, "btnClose");
                host.WaitUntil(() => host.Top() is LevelMapSecene, 60);

                host.Tap(host.Top(), "btnlevel_2");
                // Waits until the level window is the only window left and its player exists, then
                // takes that scene by its ID.
                host.WaitUntil(() => host.Game.Windows.Count == 1 && host.Game.FindWindowByID("worldlevel") is WorldScene w && w.player != null, 60);
                scene = (WorldScene)host.Window("worldlevel");
                host.Run(() => scene.player.Hit(scene.player.ActualLife));
                end = LevelEnd(host, scene);
                host.WaitUntil(() => end.IsVisible);
                // From a defeat, the shop button opens ShopMainScene.
                host.Tap(end, "btnShop");
                host.WaitUntil(() => host.Top() is ShopMainScene, 60);
            }
        }

        [Fact]
        public void TheFirstVictoryLeadsANewPlayerIntoTheTutorialWhoseUpgradeTheyCanPay()
        {
            // Saves only settings with IsTheFirst false, so the player data starts new.
            using (GameHost host = new GameHost(() => new GameSettings(null) { IsTheFirst = false }.SaveSettings()))
            {
                WorldScene scene = host.StartLevel("A", 1);
                LevelEndWindow end = PlayToEnd(host, scene);
                // After a new player's first victory the shop button is hidden, and closing leads
                // into the tutorial.
                Assert.False(host.Run(() => end.FindButtonByID("btnShop").IsVisible));
                host.Tap(end, "btnClose");
                host.WaitUntil(() => host.Top() is Scenes.Shop.TeachScene, 60);
                // The tutorial's upgrade raises turret 0 to level 2 and marks the player as
                // taught.
                host.Tap(host.Top(), "btn_t1_upgrade");
                host.WaitUntil(() => host.Top() is TurretShopSene);
                Assert.True(host.Run(() => host.Game.PlayerData.IsTeached && host.Game.PlayerData.Turrets[0].Level == 2));
                // Back on the main menu the daily gift is offered now that the tutorial is done.
                host.Tap(host.Top(), "btnClose");
                host.WaitUntil(() => host.Top() is LevelMapSecene);
                // Closes back through the level map and the stage list to the main menu.
                host.Tap(host.Top(), "btnClose");
                host.WaitUntil(() => host.Top() is StageScene);
                host.Tap(host.Top(), "btnClose");
                host.WaitUntil(() => host.Top() is DailyGiftWindow, 30);
                host.Tap(host.Top(), "dgb1");
                host.Frames(10);
            }
        }
    
        [Fact]
        public void ARainyLevelWithPlanesAHelicopterAndGiftsIsPlayedToItsEnd()
        {
            // Clears all of stage A and B-1 through B-6, and equips turret 7 at level 6 with 500
            // rounds and tank 4 at level 4, so B-7 can be played through.
            using (GameHost host = new GameHost(GameHost.Returning((settings, player) =>
            {
                for (int i = 1; i <= 21; i++)
                    settings.SaveLevel("A", i, true);
                for (int i = 1; i <= 6; i++)
                    settings.SaveLevel("B", i, true);
                player.TurretUnlockStatus[7] = true;
                player.Turrets[7].Level = 6;
                player.Turrets[7].UpdateLevel(6);
                player.Turrets[7].Amount = 500;
                player.SelectedTurretSecondIndex = 7;
                player.TankUnlockStatus[4] = true;
                player.Tanks[4].Level = 4;
                player.SelectedTankIndex = 4;
            })))
            {
                WorldScene scene = host.StartLevel("B", 7);
                // B-7 is a level with weather.
                Assert.True(host.Run(() => scene.isweather));
                // Switches to the stronger second turret before playing.
                host.Tap(Panel(host, scene), "btnTurret2");
                // Each flag turns true the first time pWatch sees at least one counted object of
                // its kind, and it stays true after that.
                bool planes = false, helicopter = false, gifts = false;
                LevelEndWindow end = PlayToEnd(host, scene, () =>
                {
                    planes |= Count<Plane>(host, scene) > 0;
                    helicopter |= Count<HelicTransport>(host, scene) > 0;
                    gifts |= Count<ItemGift>(host, scene) > 0;
                });
                Assert.True(planes && helicopter && gifts);
                Assert.True(host.Run(() => end.IsVictory));
            }
        }
    }
}
