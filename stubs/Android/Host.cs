// Stand-in for Android's host: what Android does to start the launcher activity.
using MobileDungeonCrawler;

namespace Android.App
{
    public static class Host
    {
        /// <summary>
        /// Creates the launcher activity and runs its OnCreate, which builds and runs the game.
        /// </summary>
        public static void Main()
        {
            Activity activity = new LaunchActivity();
            activity.PerformCreate(null);
        }
    }
}
