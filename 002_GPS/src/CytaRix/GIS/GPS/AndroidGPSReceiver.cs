/*
 * Adapts Android location updates to the GPSReceiver base. OpenSource registers one listener for
 * the GPS provider, and for the network provider when asked, with a one-second minimum interval
 * and no minimum distance; CloseSource removes that listener. The nested listener forwards each
 * fix to LocationChanged, which converts it to a GPSReading for OnReadingReceived. It also
 * forwards provider enable and disable events to ProviderStateChanged, which recomputes the
 * connection state through SetConnected.
 */
using System;
using Android.Content;
using Android.Locations;
using Android.OS;

namespace CytaRix.GIS.GPS
{
	/// <summary>
	/// Takes its fixes from the Android LocationManager: the GPS provider, and the network provider
	/// too when asked. Connected while one of those providers is enabled.
	/// </summary>
	public class AndroidGPSReceiver : GPSReceiver
	{
		private const long MinTimeMilliseconds = 1000;
		private readonly Context context;
		private readonly bool useNetworkProvider;
		private LocationManager locationManager;
		private LocationListener locationListener;

		public AndroidGPSReceiver(Context context, bool useNetworkProvider = false)
		{
			this.context = context;
			this.useNetworkProvider = useNetworkProvider;
		}

		protected override void OpenSource()
		{
			this.locationManager = (LocationManager)this.context.GetSystemService(Context.LocationService);
			this.locationListener = new LocationListener(this);
			this.locationManager.RequestLocationUpdates(LocationManager.GpsProvider, MinTimeMilliseconds, 0, this.locationListener);
			if (this.useNetworkProvider)
			{
				this.locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, MinTimeMilliseconds, 0, this.locationListener);
			}

			// Sets the initial connection state, because the listener reports only later enable
			// and disable changes. The base already treats the receiver as open at this point, so
			// the call takes effect.
			this.ProviderStateChanged();
		}

		protected override void CloseSource()
		{
			// A single call removes this listener from every provider it was registered with.
			this.locationManager.RemoveUpdates(this.locationListener);
			this.locationListener = null;
		}

		private void ProviderStateChanged()
		{
			this.SetConnected(this.locationManager.IsProviderEnabled(LocationManager.GpsProvider)
			                  || (this.useNetworkProvider && this.locationManager.IsProviderEnabled(LocationManager.NetworkProvider)));
		}

		private void LocationChanged(Location location)
		{
			// Speed arrives in m/s and is multiplied by 3.6, so 10 m/s gives 36 km/h.
			// location.Time is milliseconds since the Unix epoch and becomes a UTC DateTime. The
			// satellite count is 0 when there are no extras or no satellites entry.
			this.OnReadingReceived(new GPSReading
			{
				Coordinate = new Coordinate(location.Latitude, location.Longitude),
				TimeStampGMTNullable = DateTimeOffset.FromUnixTimeMilliseconds(location.Time).UtcDateTime,
				SpeedKmHNullable = location.HasSpeed ? location.Speed * 3.6 : (double?)null,
				HeadingNullable = location.HasBearing ? location.Bearing : (double?)null,
				AccuracyMetersNullable = location.HasAccuracy ? location.Accuracy : (double?)null,
				NoOfSatellites = location.Extras != null ? location.Extras.GetInt("satellites") : 0,
				FixQuality = location.Provider == LocationManager.NetworkProvider ? GPSReading.GPSFixQuality.Network : GPSReading.GPSFixQuality.Standard
			});
		}

		/// <summary>
		/// Derives from Java.Lang.Object so Android can call it as a Java listener.
		/// </summary>
		private class LocationListener : Java.Lang.Object, ILocationListener
		{
			private readonly AndroidGPSReceiver receiver;

			public LocationListener(AndroidGPSReceiver receiver)
			{
				this.receiver = receiver;
			}

			public void OnLocationChanged(Location location)
			{
				this.receiver.LocationChanged(location);
			}

			public void OnProviderDisabled(string provider)
			{
				this.receiver.ProviderStateChanged();
			}

			public void OnProviderEnabled(string provider)
			{
				this.receiver.ProviderStateChanged();
			}

			/// <summary>
			/// Status changes are ignored; only enable and disable events update the connection
			/// state.
			/// </summary>
			public void OnStatusChanged(string provider, Availability status, Bundle extras)
			{
			}
		}
	}
}
