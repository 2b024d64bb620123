// Stand-in for the phone (not the real framework): runs the app on one UI thread and plays screen, user and sensors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Hardware;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android
{
    /// <summary>
    /// Plays a whole phone for tests: one Looper thread runs the app's code. Called off that
    /// thread, Run posts an action to it, waits until the thread is idle and rethrows any exception
    /// on the caller's thread. Called on that thread, Run runs the action directly. The framework
    /// side keeps the activity stack, started services, dialogs and registered receivers.
    /// StartActivity, StartService, StopService, Broadcast and permission requests post their work
    /// to the looper. Permissions decides runtime grants, and a pending request keeps the asking
    /// activity paused until Answer.
    /// </summary>
    public class Device : IDisposable
    {
        private static readonly TimeSpan IdleTimeout = TimeSpan.FromSeconds(30);
        private static readonly string[] ButtonNames = { "positive", "negative", "neutral" };

        internal readonly Looper Looper;
        internal readonly Res Res;
        internal readonly AppManifest Manifest;
        internal readonly Permissions Permissions;
        internal readonly Application Application;
        internal readonly Resources Resources;
        internal readonly PackageManager Packages;
        internal readonly ContentResolver Resolver;
        internal readonly NotificationManager Notifier;
        internal readonly LocationManager Locations;
        internal readonly PowerManager Power = new PowerManager();
        internal readonly SensorManager Sensors = new SensorManager();
        internal readonly RestrictionsManager Restrictions = new RestrictionsManager();
        internal int? InstalledVersionCode;
        internal int PlayStoreVersionCode;
        internal bool PlayStoreMissing;
        private readonly Dictionary<string, SharedPreferences> prefs = new Dictionary<string, SharedPreferences>();
        private readonly List<Activity> stack = new List<Activity>();
        private readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        private readonly List<Dialog> dialogs = new List<Dialog>();
        private readonly List<(Context Owner, BroadcastReceiver Receiver, IntentFilter Filter)> receivers = new List<(Context, BroadcastReceiver, IntentFilter)>();
        private readonly List<(string Text, long Until)> toastsOnScreen = new List<(string, long)>();
        private int startId, intentsShown, errorsShown;

        public Device(string folder, Assembly app = null)
        {
            Folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(Folder);
            App = app;
            Current = this;
            Build.VERSION.SdkInt = BuildVersionCodes.UpsideDownCake;
            Looper = new Looper(Crash);
            Res = new Res(app);
            Manifest = new AppManifest(app, Res);
            Permissions = new Permissions(this);
            Resources = new Resources { Dev = this };
            Packages = new PackageManager { Dev = this };
            Resolver = new ContentResolver { Dev = this };
            Notifier = new NotificationManager { Dev = this };
            Locations = new LocationManager { Dev = this };
            Application = Attach(new Application());
        }

        public static Device Current { get; private set; }
        public string Folder { get; }
        public Assembly App { get; }
        public Context Context => Application;
        public List<Intent> RecordedIntents { get; } = new List<Intent>();
        public List<string> Toasts { get; } = new List<string>();
        public List<Exception> Errors { get; } = new List<Exception>();
        public int SdkInt { get => (int)Build.VERSION.SdkInt; set => Build.VERSION.SdkInt = (BuildVersionCodes)value; }
        public bool WakeLockHeld { get { lock (Power.Locks) return Power.Locks.Any(l => l.IsHeld); } }
        public int AccelerometerListeners => Sensors.Of(SensorType.Accelerometer).Count();
        public Activity CurrentActivity => Run(() => Top);
        public Dialog CurrentDialog => Run(() => TopDialog);
        public string DialogTitle => Run(() => TopDialog?.TitleText);
        public string DialogMessage => Run(() => (TopDialog as AlertDialog)?.MessageText);
        public string[] DialogButtons => Run(() => (TopDialog as AlertDialog)?.Buttons.Select((b, i) => b == null ? null : ButtonNames[i] + "=" + b.Text).Where(b => b != null).ToArray() ?? new string[0]);
        public string[] PendingPermissions => Run(() => Permissions.Pending?.Names ?? new string[0]);
        public IReadOnlyDictionary<int, string> Notifications { get { lock (Notifier.Shown) return Notifier.Shown.ToDictionary(n => n.Key, n => n.Value.ToString()); } }

        public string AndroidId
        {
            get
            {
                string file = Path.Combine(Folder, "android_id");
                lock (prefs)
                {
                    if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                    return File.ReadAllText(file);
                }
            }
        }

        private Activity Top => stack.LastOrDefault();
        private Dialog TopDialog { get { lock (dialogs) return dialogs.LastOrDefault(); } }

        // ---- test and launcher controls ----

        public void InstallVersionCode(int versionCode) => InstalledVersionCode = versionCode;
        public void SetRestriction(string key, string value) => Restrictions.Restrictions.PutString(key, value);

        // Tests only: makes the Play Core stand-in report this version as available in the store.
        public void SetPlayStoreUpdate(int versionCode) => PlayStoreVersionCode = versionCode;
        // Tests only: a device without the Play Store, where the update check fails.
        public void RemovePlayStore() => PlayStoreMissing = true;

        public void Launch()
        {
            var main = App?.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("no [Activity(MainLauncher = true)] class in " + App);
            Run(() => Application.StartActivity(new Intent(Application, main) { Flags = ActivityFlags.NewTask }));
        }

        public void Run(Action action)
        {
            if (Looper.IsCurrentThread) { action(); return; }
            ExceptionDispatchInfo error = null;
            Looper.Post(() => { try { action(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } });
            WaitIdle();
            error?.Throw();
        }

        public T Run<T>(Func<T> function)
        {
            T result = default;
            Run(() => { result = function(); });
            return result;
        }

        public void WaitIdle()
        {
            if (!Looper.WaitIdle(IdleTimeout)) throw new TimeoutException("the UI thread did not become idle");
        }

        public bool WaitUntil(Func<bool> condition, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (!Run(condition))
            {
                if (DateTime.UtcNow > end) return false;
                Thread.Sleep(25);
            }
            return true;
        }

        public View FindView(string id) => Run(() => Windows().Select(w => Seek(w, id, false)).FirstOrDefault(v => v != null));

        public void Type(string id, string text) => Run(() => Usable<EditText>(id).Text = text);
        public void Click(string id) => Run(() => Usable<View>(id).PerformClick());
        public void Select(string id, int position) => Run(() => { var spinner = Usable<Spinner>(id); spinner.SetSelection(Check(spinner, position)); });

        public void ItemClick(string id, int position) => Run(() =>
        {
            if (id == "dialog" && TopDialog is AlertDialog d && d.Items != null) { d.PickItem(position); return; }
            var list = Usable<AdapterView>(id);
            list.PerformItemClick(Check(list, position));
        });

        public void DialogButton(string which) => Run(() =>
        {
            var dialog = TopDialog ?? throw new InvalidOperationException("no dialog is open");
            if (which == "cancel")
            {
                if (!dialog.IsCancelable) throw new InvalidOperationException("the dialog cannot be cancelled");
                dialog.Cancel();
                return;
            }
            int index = Array.IndexOf(ButtonNames, which);
            var button = index < 0 ? null : (dialog as AlertDialog)?.Buttons[index];
            if (button == null || !button.Enabled) throw new InvalidOperationException($"the dialog has no usable {which} button");
            button.PerformClick();
        });

        public void Menu(string id) => Run(() =>
        {
            var activity = Top ?? throw new InvalidOperationException("no activity");
            IMenuItem item = id == "home" ? new MenuItem { ItemId = Resource.Id.Home }
                : EnsureMenu(activity).Items.FirstOrDefault(i => Res.Name(i.ItemId) == id)
                  ?? throw new InvalidOperationException($"no menu item '{id}'");
            activity.OnOptionsItemSelected(item);
        });

        public void Back() => Run(() =>
        {
            var dialog = TopDialog;
            if (dialog != null) { if (dialog.IsCancelable) dialog.Cancel(); }
            else if (Permissions.Pending != null) Permissions.Answer(false);
            else Top?.OnBackPressed();
        });

        public void Grant() => Run(() => Permissions.Answer(true));
        public void GrantPermission(string permission) => Permissions.Grant(permission);
        public void Deny() => Run(() => Permissions.Answer(false));

        public void Gps(double latitude, double longitude, double kmh = 0, double heading = 0, string provider = LocationManager.GpsProvider)
        {
            var fix = new Location(provider)
            {
                Latitude = latitude, Longitude = longitude, Speed = (float)(kmh / 3.6), Bearing = (float)heading, Accuracy = 5,
                Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), HasSpeed = true, HasBearing = true, HasAccuracy = true
            };
            fix.Extras.PutInt("satellites", 8);
            Run(() =>
            {
                foreach (var listener in Locations.Of(provider)) listener.OnLocationChanged(fix);
            });
        }

        public void Accel(float x, float y, float z) => Run(() =>
        {
            foreach (var listener in Sensors.Of(SensorType.Accelerometer)) listener.OnSensorChanged(new SensorEvent(new[] { x, y, z }));
        });

        public void Idle(bool on) => Run(() =>
        {
            if (Power.IsDeviceIdleMode == on) return;
            Power.IsDeviceIdleMode = on;
            Broadcast(new Intent(PowerManager.ActionDeviceIdleModeChanged));
        });

        public void PowerSave(bool on) => Run(() =>
        {
            if (Power.IsPowerSaveMode == on) return;
            Power.IsPowerSaveMode = on;
            Broadcast(new Intent(PowerManager.ActionPowerSaveModeChanged));
        });

        public string Screen() => Run(() =>
        {
            var s = new StringBuilder();
            var top = Top;
            s.AppendLine("Activity: " + (top == null ? "(none)" : top.GetType().Name));
            if (top?.ContentView != null) Print(s, top.ContentView, 1);
            var items = top?.OptionsMenu?.Items;
            if (items?.Count > 0) s.AppendLine("Menu: " + string.Join(", ", items.Select(i => $"{Res.Name(i.ItemId)} \"{i.Title}\"")));
            lock (dialogs)
                foreach (var d in dialogs)
                {
                    var alert = d as AlertDialog;
                    s.AppendLine("Dialog:" + (d.TitleText != null ? $" \"{d.TitleText}\"" : "") + (alert?.MessageText != null ? $" \"{alert.MessageText}\"" : "") + (d.IsCancelable ? "" : " (not cancelable)"));
                    if (d.ContentView != null) Print(s, d.ContentView, 2);
                    if (alert?.Items != null) s.AppendLine("    items: " + string.Join("; ", alert.Items.Select((t, i) => $"{i}: {t}")));
                    if (alert != null && alert.Buttons.Any(b => b != null))
                        s.AppendLine("    buttons: " + string.Join(", ", alert.Buttons.Select((b, i) => b == null ? null : $"{ButtonNames[i]} \"{b.Text}\"").Where(b => b != null)));
                }
            if (Permissions.Pending != null) s.AppendLine("Permission request: " + string.Join(", ", Permissions.Pending.Names));
            foreach (var n in Notifications) s.AppendLine($"Notification {n.Key}: {n.Value}");
            lock (RecordedIntents) { foreach (var i in RecordedIntents.Skip(intentsShown)) s.AppendLine("Intent: " + i); intentsShown = RecordedIntents.Count; }
            lock (Toasts)
            {
                foreach (var t in toastsOnScreen) s.AppendLine("Toast: " + t.Text);
                toastsOnScreen.RemoveAll(t => t.Until < Environment.TickCount64);
            }
            lock (Errors) { foreach (var e in Errors.Skip(errorsShown)) s.AppendLine("Error: " + e.GetType().Name + ": " + e.Message); errorsShown = Errors.Count; }
            return s.ToString();
        });

        private void Print(StringBuilder s, View view, int depth)
        {
            string name = view.IdName, text = view.Describe();
            bool line = name != null || text != null;
            if (line)
                s.Append(' ', depth * 2).Append(name ?? "-").Append(' ').Append(view.Kind ?? view.GetType().Name).Append(text == null ? "" : " " + text)
                    .Append(view.Visibility == ViewStates.Visible ? "" : " (" + view.Visibility.ToString().ToLowerInvariant() + ")")
                    .Append(view.Enabled ? "" : " (disabled)").Append(view.Selected ? " (selected)" : "").AppendLine();
            if (view.Visibility == ViewStates.Visible)
                foreach (var child in view.Children) Print(s, child, line ? depth + 1 : depth);
        }

        private IEnumerable<View> Windows()
        {
            lock (dialogs) return dialogs.AsEnumerable().Reverse().Select(d => d.ContentView).Append(Top?.ContentView).Where(v => v != null).ToList();
        }

        private View Seek(View view, string id, bool visibleOnly) =>
            visibleOnly && view.Visibility != ViewStates.Visible ? null
            : view.IdName == id ? view : view.Children.Select(c => Seek(c, id, visibleOnly)).FirstOrDefault(v => v != null);

        // A view the user can reach: in the top window, shown and enabled.
        private T Usable<T>(string id) where T : View
        {
            if (Permissions.Pending != null) throw new InvalidOperationException("a permission request is open");
            var dialog = TopDialog;
            var window = (dialog != null ? dialog.ContentView : Top?.ContentView) ?? throw new InvalidOperationException(dialog != null ? "a dialog is open" : "nothing on the screen");
            var view = Seek(window, id, true) ?? throw new InvalidOperationException($"no visible view '{id}' in the top window");
            if (!view.Enabled) throw new InvalidOperationException($"view '{id}' is disabled");
            return view as T ?? throw new InvalidOperationException($"view '{id}' is a {view.GetType().Name}, not a {typeof(T).Name}");
        }

        private static int Check(AdapterView view, int position) =>
            position >= 0 && position < view.Count ? position : throw new ArgumentOutOfRangeException(nameof(position), $"the list has {view.Count} items");

        public void Dispose()
        {
            try
            {
                Run(() =>
                {
                    foreach (var service in services.Values.ToList()) service.OnDestroy();
                    services.Clear();
                    foreach (var activity in stack.AsEnumerable().Reverse().ToList()) Destroy(activity);
                });
            }
            catch (Exception e) { Log("dispose: " + e.Message); }
            Looper.Quit();
        }

        // ---- the framework side ----

        internal T Attach<T>(T context) where T : Context { context.Dev = this; return context; }
        internal void Log(string message) => Console.Error.WriteLine(message);
        internal void Toast(string text)
        {
            lock (Toasts) { Toasts.Add(text); toastsOnScreen.Add((text, Environment.TickCount64 + 3500)); }
        }

        private void Crash(Exception e)
        {
            lock (Errors) Errors.Add(e);
            Console.Error.WriteLine("UI thread: " + e);
            try { AndroidEnvironment.Raise(e); } catch (Exception inner) { Log("UnhandledExceptionRaiser: " + inner.Message); }
        }

        internal string Dir(params string[] parts)
        {
            string path = Path.Combine(new[] { Folder }.Concat(parts).ToArray());
            Directory.CreateDirectory(path);
            return path;
        }

        internal ISharedPreferences Prefs(string name)
        {
            lock (prefs) return prefs.TryGetValue(name, out var p) ? p : prefs[name] = new SharedPreferences(Path.Combine(Dir("shared_prefs"), name + ".xml"));
        }

        internal Java.Lang.Object SystemService(string name) => name switch
        {
            Context.PowerService => Power,
            Context.LocationService => Locations,
            Context.SensorService => Sensors,
            Context.NotificationService => Notifier,
            Context.RestrictionsService => Restrictions,
            _ => null
        };

        internal void StartActivity(Context from, Intent intent, int? requestCode)
        {
            var caller = from as Activity;
            // Android throws AndroidRuntimeException here; this stub throws a plain
            // Java.Lang.Throwable.
            if (caller == null && (intent.Flags & ActivityFlags.NewTask) == 0)
                throw new Java.Lang.Throwable("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag.");
            Looper.Post(() =>
            {
                var type = intent.Component;
                if (type == null) { OtherApp(caller, intent, requestCode); return; }
                if (requestCode != null && (intent.Flags & ActivityFlags.NewTask) != 0)
                {
                    // A new task does not answer its caller: Android cancels the request at once.
                    caller?.DeliverResult(requestCode.Value, Result.Canceled, null);
                    requestCode = null;
                }
                bool clearTask = (intent.Flags & ActivityFlags.ClearTask) != 0;
                if ((intent.Flags & ActivityFlags.NewTask) != 0 && !clearTask && stack.Count > 0 && stack[0].GetType() == type) return;
                if (clearTask) stack.AsEnumerable().Reverse().ToList().ForEach(Destroy);
                var previous = Top;
                previous?.Pause();
                var activity = Attach((Activity)Activator.CreateInstance(type));
                activity.Intent = intent;
                activity.Title = type.GetCustomAttribute<ActivityAttribute>()?.Label ?? Manifest.Label ?? type.Name;
                activity.Caller = requestCode == null ? null : caller;
                activity.RequestCode = requestCode;
                stack.Add(activity);
                activity.Create();
                if (activity.IsFinishing) { Finished(activity); return; }
                activity.Resume();
                Looper.Post(() => { if (!activity.IsDestroyed) EnsureMenu(activity); });
                if (previous == null || previous.IsDestroyed) return;
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    Destroy(previous);
            });
        }

        // Other apps (store, settings, chooser, installer) are not on the device: recorded, and a result comes back as Canceled.
        // A no-history caller is finished as the other app covers it, and gets no result.
        private void OtherApp(Activity caller, Intent intent, int? requestCode)
        {
            lock (RecordedIntents) RecordedIntents.Add(intent);
            if (caller == null || caller.IsDestroyed) return;
            if (caller.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) { Finished(caller); return; }
            bool resumed = caller.Lifecycle == Activity.State.Resumed;
            caller.Pause();
            if (requestCode != null) caller.DeliverResult(requestCode.Value, Result.Canceled, null);
            if (resumed && caller == Top) caller.Resume();
        }

        internal void Finished(Activity activity)
        {
            if (activity.IsDestroyed || !stack.Contains(activity)) return;
            bool top = activity == Top;
            activity.Pause();
            stack.Remove(activity);
            // Every result here is Canceled with no data, even when the finishing activity set
            // one; Android delivers the code and data the activity set.
            if (activity.Caller != null && !activity.Caller.IsDestroyed) activity.Caller.DeliverResult(activity.RequestCode.Value, Result.Canceled, null);
            if (top) Top?.Resume();
            Destroy(activity);
        }

        private void Destroy(Activity activity)
        {
            stack.Remove(activity);
            activity.Destroy();
            // Dialogs of a destroyed activity disappear silently here; Android also logs a leaked
            // window for each one still showing.
            lock (dialogs)
                foreach (var d in dialogs.Where(d => d.Context == activity).ToList()) { dialogs.Remove(d); d.IsShowing = false; }
            lock (receivers)
                if (receivers.RemoveAll(r => r.Owner == activity) > 0) Log($"{activity.GetType().Name} has leaked an IntentReceiver");
        }

        internal Menu EnsureMenu(Activity activity)
        {
            if (activity.OptionsMenu != null) return activity.OptionsMenu;
            var menu = new Menu();
            if (!activity.OnCreateOptionsMenu(menu)) menu.Items.Clear();
            return activity.OptionsMenu = menu;
        }

        internal void StartService(Intent intent)
        {
            var type = intent.Component ?? throw new ArgumentException("Service Intent must be explicit: " + intent);
            Looper.Post(() =>
            {
                Service service;
                lock (services)
                    if (!services.TryGetValue(type, out service)) services[type] = service = Attach((Service)Activator.CreateInstance(type));
                    else service = null;
                if (service != null) service.OnCreate();
                lock (services) service = services[type];
                // startId counts starts across all services on the device; on Android each service
                // has its own sequence of start ids.
                service.OnStartCommand(intent, 0, ++startId);
            });
        }

        internal bool StopService(Type type)
        {
            bool running;
            lock (services) running = services.ContainsKey(type);
            Looper.Post(() =>
            {
                Service service;
                lock (services) if (!services.Remove(type, out service)) return;
                service.OnDestroy();
            });
            return running;
        }

        internal void Register(Context owner, BroadcastReceiver receiver, IntentFilter filter) { lock (receivers) receivers.Add((owner, receiver, filter)); }

        internal void Unregister(BroadcastReceiver receiver)
        {
            lock (receivers)
                if (receivers.RemoveAll(r => r.Receiver == receiver) == 0) throw new ArgumentException("Receiver not registered: " + receiver);
        }

        /// <summary>
        /// Receivers match on the action alone; Android also checks the filter's categories and
        /// data against the intent.
        /// </summary>
        internal void Broadcast(Intent intent)
        {
            lock (receivers)
                foreach (var r in receivers.Where(r => r.Filter.Actions.Contains(intent.Action)).ToList())
                    Looper.Post(() => r.Receiver.OnReceive(r.Owner, intent));
        }

        internal void ShowDialog(Dialog dialog)
        {
            // Android throws WindowManager.BadTokenException here; this stub throws a plain
            // Java.Lang.Throwable with a similar message.
            if (dialog.Context is Activity a && a.IsDestroyed)
                throw new Java.Lang.Throwable($"Unable to add window -- token for {a.GetType().Name} is not valid; is your activity running?");
            lock (dialogs) dialogs.Add(dialog);
        }

        internal void HideDialog(Dialog dialog) { lock (dialogs) dialogs.Remove(dialog); }
    }

    // Runtime permissions: dangerous ones are answered by the user (Device.Grant/Deny), others follow the manifest.
    internal class Permissions
    {
        /// <summary>
        /// Only these six count as dangerous. Any other permission the manifest declares is granted
        /// here, though Android also makes permissions such as CAMERA or READ_CONTACTS runtime
        /// permissions that the user must grant.
        /// </summary>
        private static readonly HashSet<string> Dangerous = new HashSet<string>
        {
            "android.permission.ACCESS_FINE_LOCATION", "android.permission.ACCESS_COARSE_LOCATION", "android.permission.ACCESS_BACKGROUND_LOCATION",
            "android.permission.POST_NOTIFICATIONS", "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE"
        };

        private readonly Device device;
        private readonly HashSet<string> granted = new HashSet<string>();

        public Permissions(Device device) { this.device = device; }

        public Ask Pending { get; private set; }

        public void Grant(string permission) { lock (granted) granted.Add(permission); }

        public bool Check(string permission)
        {
            lock (granted) return device.Manifest.Declares(permission) && (!Dangerous.Contains(permission) || granted.Contains(permission));
        }

        public void Request(Activity activity, string[] permissions, int requestCode) => device.Looper.Post(() =>
        {
            if (Pending != null)
            {
                device.Log("Can request only one set of permissions at a time");
                activity.OnRequestPermissionsResult(requestCode, new string[0], new Permission[0]);
                return;
            }
            foreach (var p in permissions.Where(p => !device.Manifest.Declares(p))) device.Log($"permission {p} is not declared in AndroidManifest.xml");
            // The system's permission screen pauses the asking activity while it is open.
            Pending = new Ask(activity, permissions, requestCode, activity.Lifecycle == Activity.State.Resumed);
            activity.Pause();
            if (permissions.All(p => Check(p) || !Dangerous.Contains(p) || !device.Manifest.Declares(p))) Answer(false);
        });

        public void Answer(bool grant)
        {
            var r = Pending ?? throw new InvalidOperationException("no permission request is pending");
            Pending = null;
            lock (granted)
                if (grant) granted.UnionWith(r.Names.Where(p => Dangerous.Contains(p) && device.Manifest.Declares(p)));
            r.Activity.OnRequestPermissionsResult(r.Code, r.Names, r.Names.Select(p => Check(p) ? Permission.Granted : Permission.Denied).ToArray());
            if (r.WasResumed && !r.Activity.IsFinishing) r.Activity.Resume();
        }

        public record Ask(Activity Activity, string[] Names, int Code, bool WasResumed);
    }
}
