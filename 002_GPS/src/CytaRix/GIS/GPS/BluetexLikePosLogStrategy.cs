namespace CytaRix.GIS.GPS
{
	/// <summary>
	/// Logs like a Bluetex unit: once the vehicle has stood below the speed threshold for the
	/// stationary time, when it turned more than the turn degrees while moving, when it is more
	/// than the distance from the last logged position, and at the latest after the force time.
	/// </summary>
	public class BluetexLikePosLogStrategy : PosLogStrategy
	{
		private double SpeedThreshold { get; set; }
		private int StationaryTimeThreshold { get; set; }
		private int TurnDegreesThreshold { get; set; }
		private int DistanceThreshold { get; set; }
		private int ForcePositionThreshold { get; set; }

		public BluetexLikePosLogStrategy(double speedThreshold, int stationaryTimeThreshold, int turnDegreesThreshold, int distanceThreshold, int forcePositionThreshold)
		{
			this.SpeedThreshold = speedThreshold;
			this.StationaryTimeThreshold = stationaryTimeThreshold;
			this.TurnDegreesThreshold = turnDegreesThreshold;
			this.DistanceThreshold = distanceThreshold;
			this.ForcePositionThreshold = forcePositionThreshold;
		}

		protected override bool OnGPSReadingReceived(out string reason)
		{
			bool moving = this.LatestGPSReadingReceived.GPSReading.SpeedKmH >= this.SpeedThreshold;

			return this.StationaryTimeExceeded(!moving, this.StationaryTimeThreshold, out reason)
				|| this.IsFirstReading(out reason)
				|| this.TimeExceeded(this.ForcePositionThreshold, "Forced position", out reason)
				|| (moving && this.TurnExceeded(this.TurnDegreesThreshold, out reason))
				|| this.DistanceExceeded(this.DistanceThreshold, out reason);
		}
	}
}
