/*
 * Checks the rules under the scenes: language tables, level progress, saving and loading, upgrade
 * growth, coin rounding and level names, the loading of every level file, the image-outline
 * helper, and soldier, helicopter and freeze behaviour in a running level. Tests that touch saved
 * files run inside InFolderOfItsOwn, which points XDG_DATA_HOME at a new temporary folder so each
 * one starts with no saves. The rest either use no files or run under a GameHost.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Engine;
using Engine.Objects.Enemies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Scenes;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the jobs rest on: texts, progress, saves, the game's own tables and
    /// helpers, the level files, the objects of a level and their physics.</summary>
    public class RulesTests
    {
        /// <summary>
        /// Points XDG_DATA_HOME at a folder named by a new GUID under the temp path. The previous
        /// value is put back in finally even when an assertion throws; a null previous value
        /// removes the variable again. The folder itself is left on disk.
        /// </summary>
        private static void InFolderOfItsOwn(Action pAction)
        {
            string folder = Path.Combine(Path.GetTempPath(), "exterminator-tests", Guid.NewGuid().ToString());
            string before = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            try
            {
                pAction();
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", before);
            }
        }

        [Fact]
        public void ChangeLangFillsEveryTextFromItsTableRowEvenWhereTheNamesDiffer()
        {
            GameSettings settings = new GameSettings(null);
            foreach (string code in Language.LangCodes)
            {
                settings.ChangeLang(code);
                int row = Language.GetLangIndex(code);
                Language texts = settings.Language;
                Assert.Equal(Language.PLAY[row, 1], texts.MSG_PLAY);
                Assert.Equal(Language.NUKE[row, 1], texts.MSG_NUKE);
                Assert.Equal(Language.SERVICEAREA[row, 1], texts.MSG_SHOP);
                Assert.Equal(Language.LVLCOMp[row, 1], texts.MSG_LVLCOMP);
                Assert.Equal(Language.NEWITMUNLoCK[row, 1], texts.MSG_NEWITMUNLOCK);
                Assert.Equal(Language.TANYAISACTION[row, 1], texts.MSG_TANYAISANCTION);
                Assert.Equal(Language.JEEPISACTION[row, 1], texts.MSG_JEEPISANCTION);
                Assert.Null(texts.MSG_GAMEMSG1);
            }
        }

        [Fact]
        public void APlayedLevelIsKeptAndAPassedOneIsNeverTakenBack()
        {
            InFolderOfItsOwn(() =>
            {
                GameSettings settings = new GameSettings(null);
                // The last argument of SaveLevel says whether the level was passed. A later false
                // does not undo a pass, and levels never saved, such as B-13 and C-3, count as not
                // played.
                settings.SaveLevel("B", 3, false);
                Assert.True(settings.IsLevelPlayed("B", 3) && !settings.IsLevelPassed("B", 3));
                settings.SaveLevel("B", 3, true);
                settings.SaveLevel("B", 3, false);
                Assert.True(settings.IsLevelPassed("B", 3));
                Assert.False(settings.IsLevelPlayed("B", 13) || settings.IsLevelPlayed("C", 3));
                // A fresh GameSettings that loads from disk proves that the pass was written.
                GameSettings loaded = new GameSettings(null);
                loaded.LoadSettings();
                Assert.True(loaded.IsLevelPassed("B", 3));
            });
        }

        [Fact]
        public void ANewPlayerStartsWithTheFirstTurretAndTankAndCanPayTheTutorialsUpgrade()
        {
            InFolderOfItsOwn(() =>
            {
                GameSettings settings = new GameSettings(null);
                settings.LoadSettings();
                Assert.True(settings.IsTheFirst && settings.IsSound && settings.IsMusic && settings.LastStage == "A");
                Assert.Contains(settings.Lang, Language.LangCodes);
                Assert.Equal(Language.LOADING[Language.GetLangIndex(settings.Lang), 1], settings.Language.MSG_LOADING);

                PlayerData player = new PlayerData();
                player.GetData();
                // Turret 0 starts unlocked at level 1 with -1 rounds, and tank 0 is unlocked and
                // selected; no second or third turret is chosen.
                Assert.True(player.TurretUnlockStatus[0] && player.Turrets[0].Level == 1 && player.Turrets[0].Amount == -1);
                Assert.True(player.TankUnlockStatus[0] && player.SelectedTank == player.Tanks[0] && player.Tanks[0].Level == 1);
                Assert.Equal(-1, player.SelectedTurretSecondIndex);
                Assert.Equal(-1, player.SelectedTurretThirdIndex);
                Assert.False(player.IsTeached || player.IsHasPurchase);
                // The least a first A-1 victory pays is its bonus with no coins collected.
                Assert.True(player.GetCoins() + Engine.Helper.MathHelper.RoundCurrency(350 + 300) >= player.Turrets[0].UpgradePrices[1]);
            });
        }

        [Fact]
        public void PlayerDataAndSettingsComeBackAsTheyWereSaved()
        {
            InFolderOfItsOwn(() =>
            {
                PlayerData player = new PlayerData();
                // 1234 added and 34 taken leave 1200 coins before rounding, but the test compares
                // GetCoins values rather than a literal.
                player.ApplyCoins(1234);
                player.DecreaseCoins(34);
                player.Level = 7;
                player.Bombs[3] = 4;
                player.Others[2] = 2;
                player.TankUnlockStatus[2] = true;
                player.Tanks[2].Level = 3;
                player.Turrets[4].Level = 2;
                player.Turrets[4].UpdateLevel(2);
                player.Turrets[4].Amount = 77;
                player.SelectedTankIndex = 2;
                player.SelectedTurretSecondIndex = 4;
                player.IsHasPurchase = true;
                player.SetData();
                PlayerData loaded = new PlayerData();
                loaded.GetData();
                Assert.Equal(player.GetCoins(), loaded.GetCoins());
                Assert.True(loaded.Level == 7 && loaded.Bombs[3] == 4 && loaded.Others[2] == 2 && loaded.TankUnlockStatus[2] && loaded.IsHasPurchase);
                // Tank index 2 is expected to come back as TankNo 3. Comparing Damage checks that
                // the level set by UpdateLevel survives loading.
                Assert.True(loaded.SelectedTank.TankNo == 3 && loaded.SelectedTank.Level == 3 && loaded.SelectedTurretSecondIndex == 4);
                Assert.True(loaded.Turrets[4].Amount == 77 && loaded.Turrets[4].Damage == player.Turrets[4].Damage);

                GameSettings settings = new GameSettings(null) { Lang = "RU", IsMusic = false, LastDayOfYear = 99, LastStage = "C" };
                settings.SaveSettings();
                GameSettings back = new GameSettings(null);
                back.LoadSettings();
                // Language, music, last day and last stage come back as saved, and the texts
                // follow the loaded language.
                Assert.True(back.Lang == "RU" && !back.IsMusic && back.LastDayOfYear == 99 && back.LastStage == "C");
                Assert.Equal(Language.PLAY[Language.GetLangIndex("RU"), 1], back.Language.MSG_PLAY);
            });
        }

        [Fact]
        public void UpgradesRaiseATurretsStatsAndATanksSpeedAndArmour()
        {
            PlayerData player = new PlayerData();
            TurretData turret = player.Turrets[2];
            // Compares levels 1 and 4 of one turret: damage and magazine size must grow, and
            // FireRateTime must shrink.
            turret.UpdateLevel(1);
            float damage = turret.Damage, rate = turret.FireRateTime;
            int magazine = turret.FireCount;
            turret.UpdateLevel(4);
            Assert.True(turret.Damage > damage && turret.FireRateTime < rate && turret.FireCount > magazine);
            TankData tank = player.Tanks[3];
            // Setting a tank's Level alone must raise its Speed and MaxLife.
            tank.Level = 1;
            float speed = tank.Speed, life = tank.MaxLife;
            tank.Level = 3;
            Assert.True(tank.Speed > speed && tank.MaxLife > life);
        }

        [Fact]
        public void CoinsAreRoundedToTensAndUnlockLevelsNameTheLevelThatReachesThem()
        {
            // Rounds to the nearest ten with halves going up: 1234 gives 1230 and 1235 gives 1240.
            Assert.Equal(1230, Engine.Helper.MathHelper.RoundCurrency(1234));
            Assert.Equal(1240, Engine.Helper.MathHelper.RoundCurrency(1235));
            Assert.Equal("A-5", Engine.Helper.Methods.GetLevelDesc(5));
            Assert.Equal("A-21", Engine.Helper.Methods.GetLevelDesc(21));
            // Stages have 21 levels each: 26 is 21 + 5, so B-5, and 105 is 4 × 21 + 21, so E-21.
            Assert.Equal("B-5", Engine.Helper.Methods.GetLevelDesc(26));
            Assert.Equal("E-21", Engine.Helper.Methods.GetLevelDesc(105));
        }

        [Fact]
        public void EveryLevelFileLoadsWithItsWavesAndBackground()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                WorldScene first = host.StartLevel("A", 1);
                // Weather types other than rain have no rain emitter; the level goes on.
                host.Run(() => typeof(WorldScene).GetMethod("CreateWeather", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(first, new object[] { 1 }));
                // A few frames give the scene time to update with the changed weather.
                host.Frames(3);
                foreach (string stage in new[] { "A", "B", "C", "D", "E" })
                {
                    // Each stage's content is loaded before its 21 levels are built. Each scene is
                    // disposed right after its checks.
                    host.Run(() => host.Game.engineContent.LoadLeads(host.Game, false, stage));
                    for (int level = 1; level <= 21; level++)
                    {
                        host.Run(() =>
                        {
                            WorldScene scene = new WorldScene(host.Game, host.Game.Services, stage, level);
                            Assert.NotEmpty(scene.wavemanager.Waves);
                            Assert.NotNull(typeof(WorldScene).GetField("texture_backgr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene));
                            // Every wave's object type must be one of the seven codes that the
                            // scenes know.
                            Assert.All(scene.wavemanager.Waves, w => Assert.Contains(w.ObjectType, new[] { "S", "P", "HL", "R", "GH", "GC", "GI" }));
                            // A helicopter drops soldier 1 on its ropes.
                            Assert.True(!scene.wavemanager.Waves.Any(w => w.ObjectType == "HL") || scene._tempSoldierGameObject.Any(s => s.soldierno == 1));
                            scene.Dispose();
                        });
                    }
                }
            }
        }

        [Fact]
        public void AnOutlineFollowsTheOpaquePixelsAndIsCentredOnThem()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                host.Run(() =>
                {
                    // A 40 × 20 texture that is transparent except for a 20 × 10 opaque block
                    // covering x 10 to 29 and y 5 to 14.
                    Texture2D texture = new Texture2D(host.Game.GraphicsDevice, 40, 20);
                    Color[] pixels = new Color[40 * 20];
                    for (int y = 5; y < 15; y++)
                        for (int x = 10; x < 30; x++)
                            pixels[y * 40 + x] = Color.White;
                    texture.SetData(pixels);
                    var outline = Engine.Farseer.PhysicHelper.GetVercitiesFromImage(texture, 1f);
                    Assert.Single(outline);
                    Assert.Equal(4, outline[0].Count);
                    // One square of four corners at ±0.1 and ±0.05: the block's half-width of 10
                    // pixels becomes 0.1, and its half-height of 5 becomes 0.05.
                    Assert.All(outline[0], p => Assert.True(Math.Abs(Math.Abs(p.X) - 0.1f) < 1e-4 && Math.Abs(Math.Abs(p.Y) - 0.05f) < 1e-4));
                    // The helper leaves the texture's centre, (20, 10) pixels, as the camera's
                    // shared CompoundPolygonOrigin, in the same units.
                    Assert.True(Vector2.Distance(new Vector2(0.2f, 0.1f), Camera.Instance.CompoundPolygonOrigin) < 1e-4);
                });
            }
        }
    
        /// <summary>
        /// Takes a soldier of type pSoldierNo from the scene's pool at (pX, pY), with its rope
        /// ending at pRopeEnd, and adds it to the scene.
        /// </summary>
        private static Soldier Drop(GameHost host, WorldScene scene, int pX, int pY, int pRopeEnd, int pSoldierNo = 1, float pDropSpeed = 30)
        {
            return host.Run(() =>
            {
                Soldier soldier = (Soldier)scene.FinsAvailableSoldierObject(pSoldierNo, pDropSpeed, false, true, new Vector2(pX, pY), pRopeEnd);
                scene.AddGameObject(soldier);
                return soldier;
            });
        }

        [Fact]
        public void ASoldierIsHitKilledAndComesBackFreshFromItsPool()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                WorldScene scene = host.StartLevel("A", 1);
                Soldier soldier = Drop(host, scene, 100, 100, 300);
                // A hit of 0.4 leaves 0.6 life. The next hit of 0.6 kills the soldier and pays 8
                // coins.
                host.Run(() => soldier.Hit(0.4f));
                Assert.True(host.Run(() => Math.Abs(soldier.Life - 0.6f) < 1e-4 && !soldier.IsDied));
                int coins = host.Run(() => scene.GetCoin());
                host.Run(() => soldier.Hit(0.6f));
                Assert.True(host.Run(() => soldier.IsDied));
                Assert.Equal(coins + 8, host.Run(() => scene.GetCoin()));
                // Once its death is shown the scene frees the slot and the soldier goes back to the pool.
                host.WaitUntil(() => !soldier.IsActive && !scene.gameObject.Contains(soldier));
                Assert.False(host.Run(() => soldier.IsDied || soldier.IsNasted || soldier.IsOnGround || soldier.IsForezen));
                // The pool returns the same instance, active again with full life.
                Assert.Same(soldier, Drop(host, scene, 200, 100, 300));
                Assert.True(host.Run(() => soldier.IsActive && soldier.Life == soldier.TotalLife));
                // Soldier 1 keeps its own throw interval of 4 or 5 seconds.
                Assert.InRange(host.Run(() => (float)typeof(Soldier).GetField("MAX_wait_throwTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(soldier)), 4f, 5f);
            }
        }

        [Fact]
        public void AHelicopterWithOneRopeLetsItsSoldierDownThatRope()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                WorldScene scene = host.StartLevel("A", 1);
                Assert.True(host.Run(() =>
                {
                    int soldiers = scene.gameObject.Count(o => o is Soldier && o.IsActive);
                    // A helicopter is built directly, and its private Throw is invoked, which must
                    // add exactly one active soldier to the scene.
                    HelicTransport helicopter = new HelicTransport(host.Game, scene.world, scene, 1, 10, 100);
                    typeof(HelicTransport).GetMethod("Throw", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(helicopter, null);
                    return scene.gameObject.Count(o => o is Soldier && o.IsActive) == soldiers + 1;
                }));
            }
        }

        [Fact]
        public void TheFreezeBombStopsTheEnemiesForTenSecondsAndTheyMoveAgain()
        {
            // The player starts with one of bomb 1, the freeze bomb.
            using (GameHost host = new GameHost(GameHost.Returning((settings, player) => player.Bombs[1] = 1)))
            {
                WorldScene scene = host.StartLevel("A", 1);
                Soldier soldier = Drop(host, scene, 100, 100, 300);
                host.Tap(LevelTests.Panel(host, scene), "btnitemb1");
                host.WaitUntil(() => soldier.IsForezen);
                // Just after the freeze the timer is above 9, and it must run down to 0 and
                // release the soldier within the wait.
                Assert.True(host.Run(() => scene.wait_frozenwaves > 9));
                host.WaitUntil(() => scene.wait_frozenwaves <= 0 && !soldier.IsForezen, 15);
            }
        }

        [Fact]
        public void APlayerBulletHitsASoldierAndALandingSoldierIsGroundedOnce()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                WorldScene scene = host.StartLevel("A", 1);
                float x = host.Run(() => scene.player.Position.X);
                // A soldier hangs 5 pixels to the right of the tank, so the held fire button must
                // hurt it.
                Soldier above = Drop(host, scene, (int)x + 5, 300, 350);
                host.Press(new Vector2(417, 665));
                host.WaitUntil(() => above.Life < above.TotalLife, 10);
                host.Release(new Vector2(417, 665));

                Soldier falling = Drop(host, scene, 420, 380, 390);
                host.WaitUntil(() => falling.IsOnGround, 30);
                float y = host.Run(() => FarseerPhysics.ConvertUnits.ToDisplayUnits(falling.body.Position.Y));
                // The soldier dropped at X 420 must come to rest between Y 540 and 604, then stay
                // grounded, alive and active for 40 frames.
                Assert.InRange(y, 540, 604);
                host.Frames(40);
                Assert.True(host.Run(() => falling.IsOnGround && !falling.IsDied && falling.IsActive));

                // A bomb thrower that lands on his parachute before his throw does not shoot.
                host.Run(() => scene._tempSoldierGameObject.Add(new Soldier(host.Game, scene.world, scene, 3)));
                Soldier thrower = Drop(host, scene, 100, 380, 390, 3, 200);
                host.WaitUntil(() => thrower.IsOnGround, 30);
                host.Frames(120);
                object sprite = host.Run(() => typeof(Soldier).GetField("spriteSoldier", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(thrower));
                // Reads the private sprite by reflection and expects its Animation to be set 120
                // frames after the thrower lands.
                Assert.NotNull(host.Run(() => sprite.GetType().GetProperty("Animation").GetValue(sprite)));
            }
        }
    }
}
