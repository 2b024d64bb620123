namespace CytaRix.GIS.GPS
{
	/// <summary>
	/// Logs a reading whenever more than the time threshold has passed since the last logged one.
	/// </summary>
	public class DebugPosLogStrategy : PosLogStrategy
	{
		private int TimeThreshold { get; set; }

		public DebugPosLogStrategy(int timeThreshold)
		{
			this.TimeThreshold = timeThreshold;
		}

		protected override bool OnGPSReadingReceived(out string reason)
		{
			return this.IsFirstReading(out reason) || this.TimeExceeded(this.TimeThreshold, "dT", out reason);
		}
	}
}
