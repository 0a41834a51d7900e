// Stand-in for Android (Android.App): the activity attribute and the Activity members that
// LaunchActivity and MyGame call. Android itself cannot run here; Host.Main starts the activity.
using System;
using System.Reflection;
using Android.Content.PM;
using Android.OS;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Android.App
{
    /// <summary>
    /// Manifest entries of an activity; read by nothing on the desktop.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity
    {
        /// <summary>
        /// What Android does to start the activity: it runs OnCreate.
        /// </summary>
        internal void PerformCreate(Bundle bundle)
        {
            OnCreate(bundle);
        }

        protected virtual void OnCreate(Bundle bundle)
        {
        }

        /// <summary>
        /// The desktop has no view to show. As Android's view would, the game made just before
        /// gets the whole screen for its surface and the mouse as its touch screen, before it runs.
        /// </summary>
        public void SetContentView(Views.View view)
        {
            Game game = RunningGame();
            GraphicsDeviceManager graphics = (GraphicsDeviceManager)game.Services.GetService(typeof(IGraphicsDeviceManager));
            DisplayMode screen = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode;

            graphics.PreferredBackBufferWidth = screen.Width;
            graphics.PreferredBackBufferHeight = screen.Height;
            graphics.ApplyChanges();
            game.Components.Add(new Views.MouseTouchScreen(game));
        }

        /// <summary>
        /// Android sends the app to the background; a desktop has no launcher to go back to, so
        /// the game ends and Run returns.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot)
        {
            RunningGame().Exit();
            return true;
        }

        private static Game RunningGame()
        {
            return (Game)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }
    }
}
