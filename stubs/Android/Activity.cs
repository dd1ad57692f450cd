// Stand-in for the Android host (Android.App.Activity, Android.OS.Bundle and MonoGame-Android's
// static Game.Activity). Android creates the activity and its UI thread; here that thread is the
// one that creates the activity and runs the game loop.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Microsoft.Xna.Framework;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.App
{
    public class Activity
    {
        private readonly Thread uiThread = Thread.CurrentThread;
        private readonly ConcurrentQueue<Action> uiQueue = new ConcurrentQueue<Action>();

        public Activity()
        {
            Game.Activity = this;
        }

        /// <summary>The application's package name; Android takes it from the manifest, and a
        /// project without one gets its assembly name in lower case.</summary>
        public string PackageName
        {
            get { return GetType().Assembly.GetName().Name.ToLowerInvariant(); }
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        /// <summary>Runs the action at once on the UI thread; from any other thread it is queued
        /// and runs on the UI thread when RunQueuedActions is next called there.</summary>
        public void RunOnUiThread(Action action)
        {
            if (Thread.CurrentThread == uiThread)
                action();
            else
                uiQueue.Enqueue(action);
        }

        /// <summary>Runs the actions queued before this call, once a frame; one queued while they
        /// run waits for the next frame.</summary>
        public void RunQueuedActions()
        {
            Action action;
            for (int count = uiQueue.Count; count > 0 && uiQueue.TryDequeue(out action); count--)
                action();
        }

        /// <summary>What Android does to start the application.</summary>
        public static void Launch(Activity activity)
        {
            activity.OnCreate(null);
        }
    }
}

namespace Microsoft.Xna.Framework
{
    public static class GameActivityExtension
    {
        private static Android.App.Activity activity;

        extension(Game)
        {
            /// <summary>The activity that hosts the game, set when it is created.</summary>
            public static Android.App.Activity Activity
            {
                get { return activity; }
                set { activity = value; }
            }
        }
    }
}
