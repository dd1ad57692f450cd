using System;
using System.Reflection;
using Engine;
using Engine.Objects;
using Engine.Objects.Enemies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Scenes.Windows;
using Plane = Engine.Objects.Enemies.Plane;
using Scenes;
using Xunit;

namespace Game.Tests
{
    /// <summary>The jobs of a level, each started from the main menu and played by touch.</summary>
    public class LevelTests
    {
        private static readonly Vector2 LeftButton = new Vector2(56, 680), RightButton = new Vector2(165, 680), FireButton = new Vector2(417, 665);

        public static LevelEndWindow LevelEnd(GameHost host, WorldScene scene)
        {
            return host.Run(() => (LevelEndWindow)typeof(WorldScene).GetField("wnd_levelend", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene));
        }

        private static Vector2 At(GameObject pObject)
        {
            FarseerPhysics.Dynamics.Body body = pObject is Soldier ? ((Soldier)pObject).body : pObject is Plane ? ((Plane)pObject).body : pObject is HelicTransport ? ((HelicTransport)pObject).body : null;
            return body == null ? new Vector2(-1, -1000) : FarseerPhysics.ConvertUnits.ToDisplayUnits(body.Position);
        }

        /// <summary>Plays like a player until the level ends: the tank drives under the lowest
        /// enemy and fires.</summary>
        public static LevelEndWindow PlayToEnd(GameHost host, WorldScene scene, double pSeconds = 240)
        {
            LevelEndWindow end = LevelEnd(host, scene);
            DateTime stop = DateTime.Now.AddSeconds(pSeconds);
            while (!host.Run(() => end.IsVisible))
            {
                Assert.True(DateTime.Now < stop, "The level did not end.");
                Vector2 target = host.Run(() =>
                {
                    Vector2 lowest = new Vector2(-1, -1000);
                    foreach (GameObject o in scene.gameObject)
                        if (o != null && o.IsActive && !o.IsDied && !o.IsNasted && At(o).Y > Math.Max(lowest.Y, 0))
                            lowest = At(o);
                    return lowest;
                });
                float x = host.Run(() => scene.player.Position.X);
                host.Touch(TouchLocationState.Released, FireButton);
                host.Frames(1);
                if (target.X >= 0 && Math.Abs(target.X - x) > 10)
                {
                    Vector2 button = target.X < x ? LeftButton : RightButton;
                    host.Press(button);
                    host.Frames(3);
                    host.Release(button);
                }
                host.Press(FireButton);
                host.Frames(6);
            }
            host.Release(FireButton);
            return end;
        }

        [Fact]
        public void TheTankMovesWithTheButtonsAndFiresAndReloads()
        {
            using (GameHost host = new GameHost(GameHost.Returning()))
            {
                WorldScene scene = host.StartLevel("A", 1);
                float start = host.Run(() => scene.player.Position.X);
                host.Press(RightButton);
                host.Frames(40);
                host.Release(RightButton);
                float right = host.Run(() => scene.player.Position.X);
                Assert.True(right > start + 20, "right " + start + " -> " + right);
                host.Press(LeftButton);
                host.Frames(60);
                host.Release(LeftButton);
                Assert.True(host.Run(() => scene.player.Position.X) < right - 20);

                TurretData turret = host.Run(() => scene.player.Turret.turret);
                host.Press(FireButton);
                host.WaitUntil(() => scene.player.Turret._firecnt >= turret.FireCount);
                host.Release(FireButton);
                // The magazine is empty: it reloads, and the unlimited turret keeps its -1.
                host.WaitUntil(() => scene.player.Turret._firecnt == 0);
                Assert.Equal(-1, turret.Amount);
            }
        }
    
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
                host.Run(() => scene.player.Hit(scene.player.ActualLife));
                host.WaitUntil(() => scene.startDefeatMode);
                LevelEndWindow end = LevelEnd(host, scene);
                host.WaitUntil(() => end.IsVisible);
                Assert.False(host.Run(() => end.IsVictory));
            }
        }
    }
}
