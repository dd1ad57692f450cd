// Stand-in for Android starting the application: it creates the game's activity and calls its
// OnCreate.
namespace Android.App
{
    public static class Launcher
    {
        public static void Main()
        {
            Activity.Launch(new Exterminator.Activity());
        }
    }
}
