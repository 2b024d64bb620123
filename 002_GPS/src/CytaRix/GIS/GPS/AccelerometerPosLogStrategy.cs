using System;

namespace CytaRix.GIS.GPS
{
	/// <summary>
	/// Like the Bluetex rules without the forced position, plus a speed change of more than the
	/// speed variation. The vehicle counts as stationary only while it is below the speed threshold
	/// and the accelerometer values (x, y and z summed) change by no more than their threshold
	/// from one reading to the next.
	/// </summary>
	public class AccelerometerPosLogStrategy : PosLogStrategy
	{
		private double SpeedThreshold { get; set; }
		private double SpeedVariationThreshold { get; set; }
		private double AccelerometerThreshold { get; set; }
		private int StationaryTimeThreshold { get; set; }
		private int TurnDegreesThreshold { get; set; }
		private int DistanceThreshold { get; set; }
		private float[] previousAcc;

		public AccelerometerPosLogStrategy(double speedThreshold, double speedVariationThreshold, double accelerometerThreshold, int stationaryTimeThreshold,
		                                   int turnDegreesThreshold, int distanceThreshold)
		{
			this.SpeedThreshold = speedThreshold;
			this.SpeedVariationThreshold = speedVariationThreshold;
			this.AccelerometerThreshold = accelerometerThreshold;
			this.StationaryTimeThreshold = stationaryTimeThreshold;
			this.TurnDegreesThreshold = turnDegreesThreshold;
			this.DistanceThreshold = distanceThreshold;
		}

		protected override bool OnGPSReadingReceived(out string reason)
		{
			double accChange = this.previousAcc == null ? 0
				: Math.Abs(this.AccX - this.previousAcc[0]) + Math.Abs(this.AccY - this.previousAcc[1]) + Math.Abs(this.AccZ - this.previousAcc[2]);
			this.previousAcc = new float[] { this.AccX, this.AccY, this.AccZ };
			bool moving = this.LatestGPSReadingReceived.GPSReading.SpeedKmH >= this.SpeedThreshold;

			return this.StationaryTimeExceeded(!moving && accChange <= this.AccelerometerThreshold, this.StationaryTimeThreshold, out reason)
				|| this.IsFirstReading(out reason)
				|| this.SpeedVariationExceeded(out reason)
				|| (moving && this.TurnExceeded(this.TurnDegreesThreshold, out reason))
				|| this.DistanceExceeded(this.DistanceThreshold, out reason);
		}

		private bool SpeedVariationExceeded(out string reason)
		{
			GPSReading received = this.LatestGPSReadingReceived.GPSReading;
			GPSReading logged = this.LatestGPSReadingLogged.GPSReading;
			double dv = Math.Abs(received.SpeedKmH - logged.SpeedKmH);
			reason = received.SpeedSpecified && logged.SpeedSpecified && dv > this.SpeedVariationThreshold ? string.Format("dV: {0:0} km/h", dv) : null;
			return reason != null;
		}
	}
}
