// Stand-in for Android.Graphics, Android.Media, Android.Net, Android.Provider, Android.Manifest and Android.Resource (not the real framework)
using Android.Content;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessBackgroundLocation = "android.permission.ACCESS_BACKGROUND_LOCATION";
            public const string ForegroundService = "android.permission.FOREGROUND_SERVICE";
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }

    // The framework's own resource ids, with Android's values.
    public static class Resource
    {
        public static class Id
        {
            public const int Text1 = 16908308;
            public const int Home = 16908332;
        }

        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        /// <summary>
        /// The argument is dropped, so every Color is the same empty value; Xamarin's Color keeps
        /// its A, R, G and B parts.
        /// </summary>
        public Color(int argb) { }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }
}

namespace Android.Media
{
    public enum AudioUsageKind { Notification = 5 }

    public class AudioAttributes : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder SetUsage(AudioUsageKind usage) => this;
            public AudioAttributes Build() => new AudioAttributes();
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string text;
        private Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionRequestIgnoreBatteryOptimizations = "android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS";

        public static class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>
            /// Only android_id is answered, from the resolver's Dev; any other name gives null,
            /// where Android looks the setting up.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? resolver.Dev.AndroidId : null;
        }
    }
}
