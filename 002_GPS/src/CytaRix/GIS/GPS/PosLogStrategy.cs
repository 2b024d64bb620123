using System;
using CytaRix.Logging;

namespace CytaRix.GIS.GPS
{
	/// <summary>
	/// Decides for each received reading whether it is logged, and why. The caller reports every
	/// reading it logged, for whatever reason, through SetGPSReadingLogged. The protected rules
	/// compare the latest received reading with the latest logged one; each gives its reason
	/// when it holds and null otherwise.
	/// </summary>
	public abstract class PosLogStrategy
	{
		public class TimedGPSReading
		{
			public GPSReading GPSReading { get; private set; }
			public DateTime TimeReceivedUTC { get; private set; }

			public TimedGPSReading(GPSReading gpsReading, DateTime timeReceivedUTC)
			{
				this.GPSReading = gpsReading;
				this.TimeReceivedUTC = timeReceivedUTC;
			}
		}

		private DateTime? stationarySinceUTC;
		private bool hasReportedStationary;

		public ILogger Logger { get; set; }
		public TimedGPSReading LatestGPSReadingReceived { get; private set; }
		public TimedGPSReading LatestGPSReadingLogged { get; private set; }
		protected float AccX { get; private set; }
		protected float AccY { get; private set; }
		protected float AccZ { get; private set; }

		public bool GPSReadingReceived(GPSReading gpsReading, DateTime timeReceivedUTC, out string reason, float accX, float accY, float accZ)
		{
			this.LatestGPSReadingReceived = new TimedGPSReading(gpsReading, timeReceivedUTC);
			this.AccX = accX;
			this.AccY = accY;
			this.AccZ = accZ;
			return this.OnGPSReadingReceived(out reason);
		}

		public void SetGPSReadingLogged(GPSReading gpsReading, DateTime timeReceivedUTC)
		{
			this.LatestGPSReadingLogged = new TimedGPSReading(gpsReading, timeReceivedUTC);
			this.OnGPSReadingLogged();
		}

		protected abstract bool OnGPSReadingReceived(out string reason);

		protected virtual void OnGPSReadingLogged()
		{
		}

		protected void LogInfo(string message)
		{
			if (this.Logger != null)
			{
				this.Logger.LogMessage(LogSeverity.Info, message);
			}
		}

		protected bool IsFirstReading(out string reason)
		{
			reason = this.LatestGPSReadingLogged == null ? "First position" : null;
			return reason != null;
		}

		protected bool TimeExceeded(int seconds, string label, out string reason)
		{
			double dt = (this.LatestGPSReadingReceived.TimeReceivedUTC - this.LatestGPSReadingLogged.TimeReceivedUTC).TotalSeconds;
			reason = dt > seconds ? string.Format("{0}: {1:0} s", label, dt) : null;
			return reason != null;
		}

		protected bool DistanceExceeded(int meters, out string reason)
		{
			double distance = this.LatestGPSReadingReceived.GPSReading.Coordinate.SimpleDistanceTo(this.LatestGPSReadingLogged.GPSReading.Coordinate);
			reason = distance > meters ? string.Format("dS: {0:0} m", distance) : null;
			return reason != null;
		}

		/// <summary>
		/// Shortest angle between the headings, e.g. 350 and 10 give 20; readings without a heading
		/// never turn.
		/// </summary>
		protected bool TurnExceeded(int degrees, out string reason)
		{
			GPSReading received = this.LatestGPSReadingReceived.GPSReading;
			GPSReading logged = this.LatestGPSReadingLogged.GPSReading;
			double diff = Math.Abs(received.Heading - logged.Heading) % 360;
			diff = diff > 180 ? 360 - diff : diff;
			reason = received.HeadingSpecified && logged.HeadingSpecified && diff > degrees ? string.Format("Turn: {0:0} deg", diff) : null;
			return reason != null;
		}

		/// <summary>
		/// Holds once when the received readings have been stationary for longer than the given
		/// time; must see every reading, so it comes first in a strategy's rules.
		/// </summary>
		protected bool StationaryTimeExceeded(bool stationary, int seconds, out string reason)
		{
			reason = null;
			if (!stationary)
			{
				this.stationarySinceUTC = null;
				this.hasReportedStationary = false;
				return false;
			}

			DateTime timeReceivedUTC = this.LatestGPSReadingReceived.TimeReceivedUTC;
			if (this.stationarySinceUTC == null)
			{
				this.stationarySinceUTC = timeReceivedUTC;
			}

			double dt = (timeReceivedUTC - this.stationarySinceUTC.Value).TotalSeconds;
			if (this.hasReportedStationary || dt <= seconds)
			{
				return false;
			}

			this.hasReportedStationary = true;
			reason = string.Format("Stationary: {0:0} s", dt);
			return true;
		}
	}
}
