using System;

namespace CytaRix.GIS.GPS
{
	/// <summary>
	/// One GPS fix. Optional values are kept in the ...Nullable properties; the plain forms give
	/// the value or its default, the ...Specified forms tell whether it is there.
	/// </summary>
	public class GPSReading
	{
		/// <summary>
		/// Numbered as the NMEA GGA fix quality; Network marks a fix of the network provider.
		/// </summary>
		public enum GPSFixQuality
		{
			Invalid = 0,
			Standard = 1,
			Network = 3,
			Dr = 6
		}

		public Coordinate Coordinate { get; set; }
		public GPSFixQuality FixQuality { get; set; }
		public int NoOfSatellites { get; set; }

		public DateTime? TimeStampGMTNullable { get; set; }
		public double? SpeedKmHNullable { get; set; }
		public double? HeadingNullable { get; set; }
		public double? AccuracyMetersNullable { get; set; }

		public DateTime TimeStampGMT { get { return this.TimeStampGMTNullable.GetValueOrDefault(); } }
		public double SpeedKmH { get { return this.SpeedKmHNullable.GetValueOrDefault(); } }
		public double Heading { get { return this.HeadingNullable.GetValueOrDefault(); } }
		public double AccuracyMeters { get { return this.AccuracyMetersNullable.GetValueOrDefault(); } }

		public bool TimeStampSpecified { get { return this.TimeStampGMTNullable.HasValue; } }
		public bool SpeedSpecified { get { return this.SpeedKmHNullable.HasValue; } }
		public bool HeadingSpecified { get { return this.HeadingNullable.HasValue; } }
		public bool AccuracyMetersSpecified { get { return this.AccuracyMetersNullable.HasValue; } }

		/// <summary>
		/// The same position given again at a later time, marked as dead reckoning.
		/// </summary>
		internal GPSReading CopyAsDr(DateTime timeStampGMT)
		{
			GPSReading copy = (GPSReading)this.MemberwiseClone();
			copy.TimeStampGMTNullable = timeStampGMT;
			copy.FixQuality = GPSFixQuality.Dr;
			return copy;
		}
	}
}
