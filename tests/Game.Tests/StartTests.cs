using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheGameStartsToTheMainMenuAndItsButtonsWork()
        {
            using (GameHost host = new GameHost())
            {
                Scenes.MainScene main = (Scenes.MainScene)host.Window("main");
                // The title falls onto the floor; its first contact slides the buttons in.
                host.WaitUntil(() => main.FindButtonByID("btnPlay").Rectangle.X == 90);
                // A new player is shown the settings first.
                host.WaitUntil(() => host.Game.FindWindowByID("settings") != null);
                host.Tap(host.Window("settings"), "btnClose");
                host.WaitUntil(() => main.IsEnabled);
                host.Tap(main, "btnPlay");
                host.WaitUntil(() => host.Game.FindWindowByID("stages") != null);
            }
        }
    }
}
