// Stand-in for Android: the small types and namespaces that LaunchActivity and Resource use.
namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple,
        SingleTop,
        SingleTask,
        SingleInstance,
    }

    public enum ScreenOrientation
    {
        Unspecified,
        FullUser,
    }

    [System.Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400,
    }
}

namespace Android.OS
{
    /// <summary>
    /// Saved activity state; the desktop starts with none.
    /// </summary>
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Android remaps the resource ids of referenced libraries here; there are none.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Widget
{
}

namespace Android.Graphics
{
}
