// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res (not the real framework)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string PowerService = "power";
        public const string LocationService = "location";
        public const string SensorService = "sensor";
        public const string NotificationService = "notification";
        public const string RestrictionsService = "restrictions";

        internal Device Dev;
        internal Device D => Dev ?? Device.Current;

        public virtual string PackageName => D.Manifest.Package;
        public virtual Context ApplicationContext => D.Application;
        public Resources Resources => D.Resources;
        public PackageManager PackageManager => D.Packages;
        public ContentResolver ContentResolver => D.Resolver;
        public Java.IO.File FilesDir => new Java.IO.File(D.Dir("files"));
        public Java.IO.File GetExternalFilesDir(string type) => new Java.IO.File(D.Dir("external", "files", type ?? ""));

        public Java.Lang.Object GetSystemService(string name) => D.SystemService(name);
        public string GetString(int resId) => Resources.GetString(resId);
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => D.Prefs(name);
        public Permission CheckSelfPermission(string permission) => D.Permissions.Check(permission) ? Permission.Granted : Permission.Denied;

        public virtual void StartActivity(Intent intent) => D.StartActivity(this, intent, null);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public void StartService(Intent service) => D.StartService(service);
        public bool StopService(Intent service) => D.StopService(service.Component);

        /// <summary>
        /// This stub always returns null, while Android returns the first sticky broadcast that
        /// matches the filter, or null when there is none.
        /// </summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { D.Register(this, receiver, filter); return null; }
        public void UnregisterReceiver(BroadcastReceiver receiver) => D.Unregister(receiver);
    }

    public class ContextWrapper : Context { }

    public class ContentResolver : Java.Lang.Object
    {
        internal Device Dev;
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x8000, NewTask = 0x10000000
    }

    public enum FileCreationMode { Private = 0 }

    public class ActivityNotFoundException : Java.Lang.Throwable { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        internal System.Type Component;

        public Intent() { }
        public Intent(string action, Android.Net.Uri uri = null) { Action = action; Data = uri; }
        /// <summary>
        /// The package context is ignored and only the target type is kept as the component, unlike
        /// Android, which also takes the package name from the context.
        /// </summary>
        public Intent(Context packageContext, System.Type type) { Component = type; }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; } = new Bundle();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetClass(Context packageContext, System.Type type) { Component = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent PutExtra(string name, object value) { Extras.Map[name] = value; return this; }
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras.GetBoolean(name, defaultValue);

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

        public override string ToString()
        {
            var parts = new List<string> { Component?.Name ?? Action };
            if (Data != null) parts.Add(Data.ToString());
            if (Type != null) parts.Add(Type);
            foreach (var kv in Extras.Map)
            {
                string v = kv.Value is string[] a ? "[" + string.Join(", ", a) + "]" : kv.Value?.ToString() ?? "null";
                parts.Add(kv.Key.Replace("android.intent.extra.", "") + "=" + (kv.Value is Intent ? "(" + v + ")" : v.Length > 60 ? v.Substring(0, 60) + "..." : v).Replace("\n", " "));
            }
            return string.Join(" ", parts);
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        internal readonly List<string> Actions = new List<string>();
        public void AddAction(string action) => Actions.Add(action);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
    }

    public interface IDialogInterface { }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class RestrictionsManager : Java.Lang.Object
    {
        internal readonly Bundle Restrictions = new Bundle();
        public Bundle ApplicationRestrictions => new Bundle(Restrictions);
    }

    public class ContentValues : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public void Put(string key, object value) => Values[key] = value;
        public void PutNull(string key) => Values[key] = null;
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        bool Commit();
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    // Kept as Android keeps them: shared_prefs/<name>.xml in the device folder.
    internal class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>
        {
            ["string"] = typeof(string), ["int"] = typeof(int), ["boolean"] = typeof(bool)
        };
        private readonly string file;
        private readonly Dictionary<string, object> map = new Dictionary<string, object>();

        /// <summary>
        /// Only string, int and boolean entries are read. A file with long, float or string-set
        /// entries, which Android can write, makes the Types lookup throw here.
        /// </summary>
        public SharedPreferences(string file)
        {
            this.file = file;
            if (File.Exists(file))
                foreach (var e in XElement.Load(file).Elements())
                    map[(string)e.Attribute("name")] = e.Name.LocalName == "string" ? e.Value
                        : Convert.ChangeType((string)e.Attribute("value"), Types[e.Name.LocalName], System.Globalization.CultureInfo.InvariantCulture);
        }

        private T Get<T>(string key, T defValue) { lock (map) return map.TryGetValue(key, out var v) ? (T)v : defValue; }
        public string GetString(string key, string defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        private class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences prefs;
            private readonly List<Action<Dictionary<string, object>>> changes = new List<Action<Dictionary<string, object>>>();
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }

            private ISharedPreferencesEditor Edit(Action<Dictionary<string, object>> change) { changes.Add(change); return this; }
            private ISharedPreferencesEditor Put(string key, object value) => Edit(m => m[key] = value);
            public ISharedPreferencesEditor PutString(string key, string value) => value == null ? Edit(m => m.Remove(key)) : Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            /// <summary>
            /// The changes are applied and the whole map is written to the file synchronously, and
            /// true is returned every time. Where Android's commit returns false after a failed
            /// write, a failing Save here throws instead.
            /// </summary>
            public bool Commit()
            {
                lock (prefs.map)
                {
                    changes.ForEach(c => c(prefs.map));
                    new XElement("map", prefs.map.Select(kv => kv.Value is string s
                        ? new XElement("string", new XAttribute("name", kv.Key), s)
                        : new XElement(Types.First(t => t.Value == kv.Value.GetType()).Key, new XAttribute("name", kv.Key),
                            new XAttribute("value", Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture).ToLowerInvariant()))))
                        .Save(prefs.file);
                }
                return true;
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum PackageInfoFlags { }

    [Flags]
    public enum ForegroundService { TypeLocation = 8 }

    public class PackageInfo : Java.Lang.Object
    {
        public int VersionCode { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal Device Dev;

        /// <summary>
        /// Only the app's own package is known in this stub. Any other name throws
        /// NameNotFoundException, even for a package Android would find installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var m = Dev.Manifest;
            if (packageName != m.Package) throw new NameNotFoundException(packageName);
            return new PackageInfo { VersionCode = Dev.InstalledVersionCode ?? m.VersionCode };
        }

        public class NameNotFoundException : Java.Lang.Throwable
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object { }

    public class Resources : Java.Lang.Object
    {
        internal Device Dev;

        public string GetString(int id) => Dev.Res.Value(id, "string");
        public int GetColor(int id) => Dev.Res.Color(id);

        public class NotFoundException : Java.Lang.Throwable
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}
