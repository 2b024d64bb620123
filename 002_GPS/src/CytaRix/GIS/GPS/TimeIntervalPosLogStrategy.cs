/*
 * Decides whether the latest received GPS reading should be logged, based on the seconds since the
 * last logged reading. The overrides read LatestGPSReadingReceived and LatestGPSReadingLogged from
 * the base PosLogStrategy. OnGPSReadingReceived picks an interval and answers, and
 * OnGPSReadingLogged moves the last-log time forward. With a speed threshold set, slow or fix-less
 * readings switch to a longer interval. Staying slow past StationaryTimeout switches it again.
 */
using System;
namespace CytaRix.GIS.GPS
{
	public class TimeIntervalPosLogStrategy : PosLogStrategy
	{
		/// <summary>
		/// Guards StandardLogInterval, which SetStandardLogInterval can change while a reading is
		/// being evaluated.
		/// </summary>
		readonly object propertyLock = new object();
		private double? SpeedStationaryThreshold { get; set; }
		private int StandardLogInterval { get; set; }
		private int LogIntervalBelowSpeedTH { get; set; }
		private int StationaryTimeout { get; set; }
		private int LogIntervalBelowSpeedTHTimeout { get; set; }
		private bool HasLoggedSpeedDip { get; set; }
		private bool HasLoggedTimeout { get; set; }
		DateTime LastPositionOverSpeedTHTimeUtc { get; set; }
		DateTime LastPosLogTimeUTC { get; set; }

		public TimeIntervalPosLogStrategy (double speedStationaryThreshold, int stationaryTimeout, int standardLogInterval, int logIntervalBelowSpeedTH, int logIntervalBelowSpeedTHTimeout)
		{
			this.StandardLogInterval = standardLogInterval;

			this.SpeedStationaryThreshold = speedStationaryThreshold;
			
			this.StationaryTimeout = stationaryTimeout;

			this.LogIntervalBelowSpeedTH = logIntervalBelowSpeedTH;
			this.LogIntervalBelowSpeedTHTimeout = logIntervalBelowSpeedTHTimeout;

			HasLoggedSpeedDip = false;
			HasLoggedTimeout = false;

			// Both times start at construction, so the first reading is logged only after one full
			// interval, and stationary detection first needs StationaryTimeout seconds.
			this.LastPositionOverSpeedTHTimeUtc = this.LastPosLogTimeUTC = DateTime.UtcNow;

		}


		/// <summary>
		/// Leaves SpeedStationaryThreshold null, so only the standard interval ever applies.
		/// </summary>
		public TimeIntervalPosLogStrategy (int standardLogInterval)
		{
			this.StandardLogInterval = standardLogInterval;

			this.LastPositionOverSpeedTHTimeUtc = this.LastPosLogTimeUTC = DateTime.UtcNow;
		}


		public void SetStandardLogInterval(int standardLogInterval)
		{
			lock (propertyLock)
			{
				this.StandardLogInterval = standardLogInterval;
			}
		}


		protected override bool OnGPSReadingReceived(out string reason)
		{
			lock (propertyLock)
			{
				// Standard pos log interval
                int posLogInterval = StandardLogInterval;

				// Calculate interval to log depending on speed
				GPSReading gpsReading = LatestGPSReadingReceived.GPSReading;
				DateTime timeReceivedUTC = LatestGPSReadingReceived.TimeReceivedUTC;

				if (SpeedStationaryThreshold != null)
				{
					// A fix quality of 0 is treated the same as being below the speed threshold.
					if ((gpsReading.SpeedKmH < SpeedStationaryThreshold.GetValueOrDefault() && SpeedStationaryThreshold != null) || (gpsReading.FixQuality == 0))
					{
						// Below threshold
						if (!HasLoggedSpeedDip)
						{ 
							LogInfo(string.Format("Speed ({0}) is below threshold ({1}). Waiting longer between positions",
	                                              gpsReading.SpeedKmH.ToString(),
	                                              SpeedStationaryThreshold.ToString()));
							HasLoggedSpeedDip = true;
						}
							
						posLogInterval = LogIntervalBelowSpeedTH;


						// The reading counts as stationary once it arrives more than
						// StationaryTimeout seconds after the last fast reading. For example, with
						// a timeout of 60 and the last fast reading at t=0, a reading at t=61
						// qualifies.
						if (timeReceivedUTC.AddSeconds(-StationaryTimeout) > LastPositionOverSpeedTHTimeUtc)
						{
							// Below threshold for timeout time -> standstill
							if (!HasLoggedTimeout)
							{ 
								LogInfo(string.Format("Speed has been below threshold for ({0}) ms", StationaryTimeout.ToString()));
								HasLoggedTimeout = true;
							}	

							posLogInterval = LogIntervalBelowSpeedTHTimeout;
						}
					}
					else
					{
						// Over threshold
						LastPositionOverSpeedTHTimeUtc = timeReceivedUTC;
						// Resets the one-shot log flags so that the next slowdown is reported
						// again.
						HasLoggedSpeedDip = false;
						HasLoggedTimeout = false;
					}
				}

				reason = string.Format("dT: {0} s", posLogInterval);

				// Logs only when strictly more than posLogInterval seconds have passed. For
				// example, with interval 5 and the last log at t=0, a reading at t=5 is skipped
				// and one at t=5.1 is logged.
				return timeReceivedUTC.AddSeconds(-posLogInterval) > LastPosLogTimeUTC;
			}
		}


		protected override void OnGPSReadingLogged()
		{
			// Uses the logged reading's receive time rather than the clock, so intervals follow
			// reception times.
			LastPosLogTimeUTC = LatestGPSReadingLogged.TimeReceivedUTC;
		}
	}
}
