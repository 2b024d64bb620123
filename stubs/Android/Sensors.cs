// Stand-in for Android.Locations and Android.Hardware (not the real framework)
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Locations
{
    public enum Availability { }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider) { }
        void OnProviderEnabled(string provider) { }
        void OnStatusChanged(string provider, Availability status, Bundle extras) { }
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }

        public string Provider { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Speed { get; set; }
        public float Bearing { get; set; }
        public float Accuracy { get; set; }
        public long Time { get; set; }
        public bool HasSpeed { get; set; }
        public bool HasBearing { get; set; }
        public bool HasAccuracy { get; set; }
        /// <summary>
        /// Starts as an empty Bundle here, where Android's Location gives null extras until some
        /// are set.
        /// </summary>
        public Bundle Extras { get; set; } = new Bundle();
    }

    // Fixes come from Device.Gps and reach the listeners of their provider on the UI thread.
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        internal Device Dev;
        internal readonly List<(string Provider, ILocationListener Listener)> Listeners = new List<(string, ILocationListener)>();

        /// <summary>
        /// Always true in this stub; Android answers from the device's location settings.
        /// </summary>
        public bool IsProviderEnabled(string provider) => true;

        public void RequestLocationUpdates(string provider, long minTimeMs, float minDistanceM, ILocationListener listener)
        {
            if (!Dev.Permissions.Check("android.permission.ACCESS_FINE_LOCATION") && !Dev.Permissions.Check("android.permission.ACCESS_COARSE_LOCATION"))
                throw new Java.Lang.SecurityException($"\"{provider}\" location provider requires ACCESS_FINE_LOCATION or ACCESS_COARSE_LOCATION permission.");
            lock (Listeners) Listeners.Add((provider, listener));
        }

        public void RemoveUpdates(ILocationListener listener) { lock (Listeners) Listeners.RemoveAll(l => l.Listener == listener); }

        internal IEnumerable<ILocationListener> Of(string provider) { lock (Listeners) return Listeners.Where(l => l.Provider == provider).Select(l => l.Listener).ToList(); }
    }
}

namespace Android.Hardware
{
    public enum SensorType { Accelerometer = 1 }

    public enum SensorDelay { Game = 1 }

    public enum SensorStatus { }

    public class Sensor : Java.Lang.Object
    {
        internal Sensor(SensorType type) { Type = type; }
        internal SensorType Type { get; }
    }

    public class SensorEvent : Java.Lang.Object
    {
        internal SensorEvent(float[] values) { Values = values; }
        public IList<float> Values { get; }
    }

    public interface ISensorEventListener
    {
        void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);
        void OnSensorChanged(SensorEvent e);
    }

    // Values come from Device.Accel and reach the listeners on the UI thread.
    public class SensorManager : Java.Lang.Object
    {
        internal readonly List<(Sensor Sensor, ISensorEventListener Listener)> Listeners = new List<(Sensor, ISensorEventListener)>();
        private readonly Dictionary<SensorType, Sensor> sensors = new Dictionary<SensorType, Sensor>();

        public Sensor GetDefaultSensor(SensorType type)
        {
            // Makes a sensor for any type asked for, unlike Android, which gives null when the
            // device lacks that sensor.
            lock (Listeners) return sensors.TryGetValue(type, out var s) ? s : sensors[type] = new Sensor(type);
        }

        /// <summary>
        /// Always returns true and ignores samplingPeriod, unlike Android, which returns false for
        /// an unsupported sensor.
        /// </summary>
        public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay samplingPeriod)
        {
            lock (Listeners) Listeners.Add((sensor, listener));
            return true;
        }

        public void UnregisterListener(ISensorEventListener listener)
        {
            lock (Listeners) Listeners.RemoveAll(l => l.Listener == listener);
        }

        internal IEnumerable<ISensorEventListener> Of(SensorType type) { lock (Listeners) return Listeners.Where(l => l.Sensor.Type == type).Select(l => l.Listener).ToList(); }
    }
}
