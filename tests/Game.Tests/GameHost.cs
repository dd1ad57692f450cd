using System;
using System.IO;
using System.Linq;
using System.Threading;
using Engine;
using Engine.UI;
using Engine.Window;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game the way Android does, on the one thread that runs every game of the test
    /// run, with its saves in a folder of its own. The test thread reaches the game through the
    /// activity's UI-thread queue, one frame at a time, and touches the screen through the touch
    /// panel.
    /// </summary>
    public sealed class GameHost : IDisposable
    {
        private static readonly object hostLock = new object();
        private static Thread gameThread;
        private static Action nextLaunch;
        private static readonly AutoResetEvent launchReady = new AutoResetEvent(false);
        private static readonly System.Collections.Generic.List<object> endedGames = new System.Collections.Generic.List<object>();

        public readonly string SaveFolder;
        public Exterminator.Activity Activity;
        private readonly ManualResetEventSlim ended = new ManualResetEventSlim(false);
        private Exception failure;

        public GameEngine Game
        {
            get { return Activity.game; }
        }

        /// <summary>Starts a game; pSetUp runs on its thread before it starts. A folder given
        /// keeps the saves of an earlier game.</summary>
        public GameHost(Action pSetUp = null, string pSaveFolder = null)
        {
            SaveFolder = pSaveFolder ?? Path.Combine(Path.GetTempPath(), "exterminator-tests", Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", SaveFolder);
            lock (hostLock)
            {
                if (gameThread == null)
                {
                    gameThread = new Thread(() => { while (true) { launchReady.WaitOne(); nextLaunch(); } }) { IsBackground = true };
                    gameThread.Start();
                }
            }
            ManualResetEventSlim created = new ManualResetEventSlim(false);
            nextLaunch = () =>
            {
                try
                {
                    if (pSetUp != null)
                        pSetUp();
                    Activity = new Exterminator.Activity();
                    created.Set();
                    Android.App.Activity.Launch(Activity);
                    // Kept, so that no finalizer of an ended game acts on a later one.
                    endedGames.Add(Activity);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                created.Set();
                ended.Set();
            };
            launchReady.Set();
            if (!created.Wait(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("The game's thread is still running an earlier game.");
            try
            {
                WaitUntil(() => Game != null && Game.FindWindowByID("main") != null && Game.FindWindowByID("waiter") == null, 60);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>A set-up for a player who has played before: no first-run settings, today's
        /// gift taken and the tutorial done, changed further by pChange, and saved.</summary>
        public static Action Returning(Action<GameSettings, PlayerData> pChange = null)
        {
            return () =>
            {
                GameSettings settings = new GameSettings(null) { IsTheFirst = false, LastDayOfYear = DateTime.Today.DayOfYear };
                PlayerData player = new PlayerData { IsTeached = true };
                if (pChange != null)
                    pChange(settings, player);
                settings.SaveSettings();
                player.SetData();
            };
        }

        /// <summary>Goes from the main menu to the level as a player does, through the stage
        /// screen and the map.</summary>
        public Scenes.WorldScene StartLevel(string pStage, int pLevel)
        {
            BaseWindow main = Window("main");
            WaitUntil(() => main.FindButtonByID("btnPlay").Rectangle.X == 90);
            Tap(main, "btnPlay");
            WaitUntil(() => Game.FindWindowByID("stages") != null);
            Scenes.StageScene stages = (Scenes.StageScene)Window("stages");
            while (Run(() => stages.activeStage) != "ABCDE".IndexOf(pStage))
                Tap(stages, Run(() => stages.activeStage) < "ABCDE".IndexOf(pStage) ? "btnNext" : "btnPrev");
            Tap(stages, "btnPlay");
            WaitUntil(() => Top() is Scenes.LevelMapSecene);
            BaseWindow map = Top();
            WaitUntil(() => map.FindButtonByID("btnBuyCoin").Rectangle.Y == 645);
            Tap(map, "btnlevel_" + pLevel);
            WaitUntil(() => Game.Windows.Count == 1 && Game.FindWindowByID("worldlevel") != null, 60);
            Scenes.WorldScene scene = (Scenes.WorldScene)Window("worldlevel");
            WaitUntil(() => scene.player != null);
            return scene;
        }

        /// <summary>Runs the action on the game's thread at the next frame and returns its result.</summary>
        public T Run<T>(Func<T> pAction)
        {
            T result = default(T);
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim(false);
            Activity.RunOnUiThread(() =>
            {
                try { result = pAction(); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            DateTime stop = DateTime.Now.AddSeconds(60);
            while (!done.Wait(100))
            {
                if (ended.IsSet)
                    throw new Exception("The game stopped.", failure);
                if (DateTime.Now > stop)
                    throw new TimeoutException("The game's thread did not run the action.");
            }
            if (error != null)
                throw new Exception("Failed on the game's thread.", error);
            return result;
        }

        public void Run(Action pAction)
        {
            Run(() => { pAction(); return 0; });
        }

        public void Frames(int pCount)
        {
            for (int i = 0; i < pCount; i++)
                Run(() => { });
        }

        /// <summary>Waits, frame by frame, until the condition holds on the game's thread. A
        /// condition that throws is asked again until the time is up.</summary>
        public void WaitUntil(Func<bool> pCondition, double pSeconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(pSeconds);
            Exception last = null;
            while (true)
            {
                try
                {
                    if (Activity != null && Activity.game != null && Run(pCondition))
                        return;
                }
                catch (Exception e) when (!ended.IsSet)
                {
                    last = e;
                }
                if (DateTime.Now > end)
                    throw new TimeoutException("The game did not reach the expected state. Windows: "
                        + Run(() => string.Join(", ", Game.Windows.ToArray().Where(w => w != null).Select(w => w.GetType().Name + (w.IsEnabled ? "" : " (off)")))), last);
            }
        }

        public BaseWindow Window(string pID)
        {
            return Run(() => Game.Windows.Find(w => w != null && w.ID == pID));
        }

        /// <summary>The topmost window that takes input.</summary>
        public BaseWindow Top()
        {
            return Run(() => Game.Windows.FindLast(w => w != null && w.IsEnabled));
        }

        public void Touch(TouchLocationState pState, Vector2 pPosition)
        {
            Run(() => Android.App.DeviceScreen.Touch(Game.Window, pState, pPosition));
        }

        /// <summary>Two fingers touch or leave the screen in the same frame.</summary>
        public void TwoFingers(TouchLocationState pState, Vector2 pFirst, Vector2 pSecond)
        {
            Run(() =>
            {
                Android.App.DeviceScreen.Touch(Game.Window, pState, pFirst);
                Android.App.DeviceScreen.Touch(Game.Window, pState, pSecond, 2);
            });
            Frames(2);
        }

        public void Press(Vector2 pPosition)
        {
            Touch(TouchLocationState.Pressed, pPosition);
            Frames(2);
        }

        public void Release(Vector2 pPosition)
        {
            Touch(TouchLocationState.Released, pPosition);
            Frames(2);
        }

        public void Tap(Vector2 pPosition)
        {
            Press(pPosition);
            Release(pPosition);
        }

        /// <summary>Taps the middle of the button's rectangle once it is visible, enabled, on the
        /// screen and still.</summary>
        public void Tap(BaseWindow pWindow, string pButtonID)
        {
            Button button = null;
            Rectangle r = Rectangle.Empty;
            WaitUntil(() =>
            {
                Rectangle last = r;
                button = pWindow.FindButtonByID(pButtonID);
                r = button != null ? button.Rectangle : Rectangle.Empty;
                return button != null && button.IsVisible && button.IsEnabled && pWindow.IsEnabled && r == last
                    && new Rectangle(0, 0, 480, 800).Contains(r.Center);
            });
            Tap(new Vector2(r.Center.X, r.Center.Y));
        }

        /// <summary>What the game prints while the action runs.</summary>
        public string Printed(Action pAction)
        {
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(printed));
            try
            {
                pAction();
            }
            finally
            {
                Console.SetOut(console);
            }
            return printed.ToString();
        }

        public void Dispose()
        {
            if (!ended.IsSet)
                Activity.RunOnUiThread(() => Game.Exit());
            ended.Wait(TimeSpan.FromSeconds(30));
        }
    }
}
