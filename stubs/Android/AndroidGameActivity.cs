// Stand-in for MonoGame's Android build: AndroidGameActivity and its static Activity, which
// MyGame calls as Game.Activity does on Android.
global using static Microsoft.Xna.Framework.AndroidGameActivity;
using Android.OS;

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
        /// <summary>
        /// The running activity, set when it is created.
        /// </summary>
        public static AndroidGameActivity Activity { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            Activity = this;
            base.OnCreate(bundle);
        }
    }
}
