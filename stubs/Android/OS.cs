// Stand-in for Android.OS (not the real framework)
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        M = 23, O = 26, P = 28, Q = 29, S = 31, Tiramisu = 33, UpsideDownCake = 34
    }

    public static class Build
    {
        public static string Manufacturer { get; set; } = "Stand-in";
        public static string Model { get; set; } = "Device";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.UpsideDownCake;
            /// <summary>
            /// Derived from SdkInt instead of read from the system: 34 gives 34-19-1 = "14", 28
            /// gives "9", and any level below 28 gives "8".
            /// </summary>
            public static string Release => ((int)SdkInt >= 28 ? (int)SdkInt - 19 - ((int)SdkInt >= 32 ? 1 : 0) : 8).ToString();
        }
    }

    public interface IBinder { }

    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Map = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.Map) Map[kv.Key] = kv.Value; }

        internal T Get<T>(string key, T defaultValue) => Map.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public bool ContainsKey(string key) => Map.ContainsKey(key);
        public string GetString(string key, string defaultValue = null) => Get(key, defaultValue);
        public int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public bool GetBoolean(string key, bool defaultValue = false) => Get(key, defaultValue);
        public void PutString(string key, string value) => Map[key] = value;
        public void PutInt(string key, int value) => Map[key] = value;
    }

    // The UI thread: one thread working through a queue of messages in order.
    internal sealed class Looper
    {
        private readonly Queue<Action> queue = new Queue<Action>();
        private readonly Thread thread;
        private readonly Action<Exception> onError;
        private bool busy, quit;

        internal Looper(Action<Exception> onError)
        {
            this.onError = onError;
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrentThread => Thread.CurrentThread == thread;

        internal void Post(Action action)
        {
            lock (queue) { queue.Enqueue(action); Monitor.PulseAll(queue); }
        }

        private void Loop()
        {
            while (true)
            {
                Action action;
                lock (queue)
                {
                    while (!quit && queue.Count == 0) Monitor.Wait(queue);
                    if (quit) return;
                    action = queue.Dequeue();
                    busy = true;
                }
                try { action(); }
                catch (Exception e) { onError(e); }
                lock (queue) { busy = false; Monitor.PulseAll(queue); }
            }
        }

        internal bool WaitIdle(TimeSpan timeout)
        {
            if (IsCurrentThread) return true;
            long end = Environment.TickCount64 + (long)timeout.TotalMilliseconds;
            lock (queue)
            {
                while (busy || queue.Count > 0)
                {
                    if (Environment.TickCount64 > end) return false;
                    Monitor.Wait(queue, 100);
                }
                return true;
            }
        }

        internal void Quit() { lock (queue) { quit = true; Monitor.PulseAll(queue); } }
    }

    [Flags]
    public enum WakeLockFlags { Partial = 1 }

    public class PowerManager : Java.Lang.Object
    {
        public const string ActionDeviceIdleModeChanged = "android.os.action.DEVICE_IDLE_MODE_CHANGED";
        public const string ActionPowerSaveModeChanged = "android.os.action.POWER_SAVE_MODE_CHANGED";

        internal readonly List<WakeLock> Locks = new List<WakeLock>();

        public bool IsDeviceIdleMode { get; internal set; }
        public bool IsPowerSaveMode { get; internal set; }
        /// <summary>
        /// Always false here, whatever the package, where Android reports whether that package is
        /// exempt from battery optimizations.
        /// </summary>
        public bool IsIgnoringBatteryOptimizations(string packageName) => false;

        /// <summary>
        /// levelAndFlags is ignored and the lock only counts acquires; Android uses it to choose
        /// what the lock keeps awake.
        /// </summary>
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag)
        {
            var wakeLock = new WakeLock(tag);
            lock (Locks) Locks.Add(wakeLock);
            return wakeLock;
        }

        public class WakeLock : Java.Lang.Object
        {
            private int count;
            internal WakeLock(string tag) { Tag = tag; }
            internal string Tag { get; }
            public bool IsHeld => count > 0;
            public void Acquire() => Interlocked.Increment(ref count);
            public void Release()
            {
                if (Interlocked.Decrement(ref count) < 0) { count = 0; throw new Java.Lang.Throwable("WakeLock under-locked " + Tag); }
            }
        }
    }
}
