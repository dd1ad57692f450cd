// Stand-in for the phone's touch screen and the activity's UI-thread loop. Each frame it runs the
// actions queued for the UI thread and feeds the left mouse button into MonoGame's touch panel as
// one finger: Pressed, Moved while held, Released.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Android.App
{
    public class DeviceScreen : GameComponent
    {
        private readonly Activity activity;
        private bool isDown;

        public DeviceScreen(Game game, Activity pActivity) : base(game)
        {
            activity = pActivity;
            // The touch panel reads this game's window, also when an earlier game ran in the process.
            typeof(TouchPanel).GetField("PrimaryWindow", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.Window);
        }

        public override void Update(GameTime gameTime)
        {
            activity.RunQueuedActions();
            MouseState mouse = Mouse.GetState();
            bool pressed = mouse.LeftButton == ButtonState.Pressed;
            if (pressed)
                Touch(Game.Window, isDown ? TouchLocationState.Moved : TouchLocationState.Pressed, mouse.Position.ToVector2());
            else if (isDown)
                Touch(Game.Window, TouchLocationState.Released, mouse.Position.ToVector2());
            isDown = pressed;
        }

        /// <summary>Adds one event of a finger, the first unless told, to the window's touch panel.</summary>
        public static void Touch(GameWindow window, TouchLocationState state, Vector2 position, int finger = 1)
        {
            object panel = typeof(GameWindow).GetField("TouchPanelState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
            panel.GetType().GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null)
                .Invoke(panel, new object[] { finger, state, position });
        }
    }
}
