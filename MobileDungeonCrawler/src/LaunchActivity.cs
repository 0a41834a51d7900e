/*
 * Android entry activity that builds the game, shows its view as the activity's content and starts
 * the game loop. The listed configuration changes are handled by the activity itself instead of
 * recreating it.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Android.Graphics;

namespace MobileDungeonCrawler
{
    //Launch activity class
    [Activity(Label = "DungeonCrawler", MainLauncher = true,
        Icon = "@drawable/icon", Theme = "@style/Theme.Splash", AlwaysRetainTaskState = true,
        LaunchMode =
        LaunchMode.SingleInstance,
        ScreenOrientation = ScreenOrientation.FullUser,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.Keyboard
        | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class LaunchActivity : AndroidGameActivity
    {
        //game
        private MyGame game;

        //on create
        protected override void OnCreate( Bundle bundle )
        {
            base.OnCreate( bundle );
            game = new MyGame();
            // The game exposes its Android view through its service container. The game must be
            // constructed before this lookup.
            SetContentView((Android.Views.View)game.Services.GetService(typeof(Android.Views.View)));
            // Starts the game loop.
            game.Run();
        }
    }
}
