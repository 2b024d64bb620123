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
        public const string LayoutInflaterService = "layout_inflater";

        internal Device Dev;
        internal Device D => Dev ?? Device.Current;

        public virtual string PackageName => D.Manifest.Package;
        public virtual Context ApplicationContext => D.Application;
        public Resources Resources => D.Resources;
        public PackageManager PackageManager => D.Packages;
        public ContentResolver ContentResolver => D.Resolver;
        public Java.IO.File FilesDir => new Java.IO.File(D.Dir("files"));
        public Java.IO.File CacheDir => new Java.IO.File(D.Dir("cache"));
        public Java.IO.File GetExternalFilesDir(string type) => new Java.IO.File(D.Dir("external", "files", type ?? ""));
        public Java.IO.File GetDatabasePath(string name) => new Java.IO.File(Path.Combine(D.Dir("databases"), name));

        public Java.Lang.Object GetSystemService(string name) => D.SystemService(name);
        public string GetString(int resId) => Resources.GetString(resId);
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => D.Prefs(name);
        public Permission CheckSelfPermission(string permission) => D.Permissions.Check(permission) ? Permission.Granted : Permission.Denied;

        public virtual void StartActivity(Intent intent) => D.StartActivity(this, intent, null);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public ComponentName StartService(Intent service) => D.StartService(service);
        public ComponentName StartForegroundService(Intent service) => D.StartService(service);
        public bool StopService(Intent service) => D.StopService(service.Component);

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, ReceiverFlags flags = 0) { D.Register(this, receiver, filter); return null; }
        public void UnregisterReceiver(BroadcastReceiver receiver) => D.Unregister(receiver);
        public void SendBroadcast(Intent intent) => D.Broadcast(intent);
    }

    public class ContextWrapper : Context { }

    public class ComponentName : Java.Lang.Object
    {
        internal ComponentName(Type type) { ClassName = type.FullName; }
        public string ClassName { get; }
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal Device Dev;
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1, ClearTask = 0x8000, ResetTaskIfNeeded = 0x200000, ClearTop = 0x4000000,
        NewTask = 0x10000000, SingleTop = 0x20000000, NoHistory = 0x40000000
    }

    [Flags]
    public enum ReceiverFlags { Exported = 2, NotExported = 4 }

    public enum FileCreationMode { Private = 0 }

    public class ActivityNotFoundException : Java.Lang.Throwable { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionInstallPackage = "android.intent.action.INSTALL_PACKAGE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        internal System.Type Component;
        internal readonly List<string> Categories = new List<string>();

        public Intent() { }
        public Intent(string action, Android.Net.Uri uri = null) { Action = action; Data = uri; }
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
        public Intent AddCategory(string category) { Categories.Add(category); return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent PutExtra(string name, object value) { Extras.Map[name] = value; return this; }
        public bool HasExtra(string name) => Extras.ContainsKey(name);
        public string GetStringExtra(string name) => Extras.GetString(name);
        public string[] GetStringArrayExtra(string name) => Extras.Get<string[]>(name, null);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras.GetBoolean(name, defaultValue);
        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);
        public long GetLongExtra(string name, long defaultValue) => Extras.GetLong(name, defaultValue);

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
        public IntentFilter() { }
        public IntentFilter(string action) { Actions.Add(action); }
        public void AddAction(string action) => Actions.Add(action);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Name { get; set; }
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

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
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    public interface ISharedPreferences
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    // Kept as Android keeps them: shared_prefs/<name>.xml in the device folder.
    internal class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>
        {
            ["string"] = typeof(string), ["int"] = typeof(int), ["long"] = typeof(long), ["float"] = typeof(float), ["boolean"] = typeof(bool)
        };
        private readonly string file;
        private readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public SharedPreferences(string file)
        {
            this.file = file;
            if (File.Exists(file))
                foreach (var e in XElement.Load(file).Elements())
                    map[(string)e.Attribute("name")] = e.Name.LocalName == "string" ? e.Value
                        : Convert.ChangeType((string)e.Attribute("value"), Types[e.Name.LocalName], System.Globalization.CultureInfo.InvariantCulture);
        }

        public IDictionary<string, object> All { get { lock (map) return new Dictionary<string, object>(map); } }
        public bool Contains(string key) { lock (map) return map.ContainsKey(key); }
        private T Get<T>(string key, T defValue) { lock (map) return map.TryGetValue(key, out var v) ? (T)v : defValue; }
        public string GetString(string key, string defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        private class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences prefs;
            private readonly List<Action<Dictionary<string, object>>> changes = new List<Action<Dictionary<string, object>>>();
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }

            private ISharedPreferencesEditor Put(string key, object value) { changes.Add(m => m[key] = value); return this; }
            public ISharedPreferencesEditor PutString(string key, string value) => value == null ? Remove(key) : Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) { changes.Add(m => m.Remove(key)); return this; }
            public ISharedPreferencesEditor Clear() { changes.Insert(0, m => m.Clear()); return this; }
            public void Apply() => Commit();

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
    public enum PackageInfoFlags { Activities = 1 }

    [Flags]
    public enum ForegroundService { TypeDataSync = 1, TypeMediaPlayback = 2, TypePhoneCall = 4, TypeLocation = 8 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80, ScreenSize = 0x400 }

    public enum LaunchMode { Multiple, SingleTop, SingleTask, SingleInstance }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public int VersionCode { get; set; }
        public long LongVersionCode => VersionCode;
        public string VersionName { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal Device Dev;

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var m = Dev.Manifest;
            if (packageName != m.Package) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = m.Package, VersionCode = Dev.InstalledVersionCode ?? m.VersionCode, VersionName = m.VersionName };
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
        public string GetText(int id) => GetString(id);
        public string[] GetStringArray(int id) => Dev.Res.Array(id);
        public int GetColor(int id) => Dev.Res.Color(id);

        public class NotFoundException : Java.Lang.Throwable
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}
