/*
 * Decides whether a WGS84 GPS reading differs enough from the last passed reading to be passed on,
 * returning it or null. Each nullable threshold, when set, adds one test. The tests run in order:
 * time, speed, heading, position, then the extrapolated line, and the first that fires passes the
 * reading. The filter keeps the last input and the last two outputs as state, so readings should
 * go through FilterPosition in arrival order.
 */
using System;

namespace CytaRix.GIS.GPS
{
	public class PositionFilter
	{
		#region Properties

		public double? AllowedTimeDiffSeconds { get; set; }
		public double? AllowedPositionDiffMeters { get; set; }
		public double? AllowedSpeedDiffKmH { get; set; }
		public double? AllowedHeadingDiff { get; set; }
		public double? AllowedExtrapolatedPositionDiffMeters { get; set; }

		public GPSReading LastInputReading { get; private set; }
		public GPSReading LastOutputReading { get; private set; }
		public GPSReading PreviousToLastOutputReading { get; private set; }

		#endregion

		#region Public methods

		public GPSReading FilterPosition(GPSReading inputReading, bool forceOutput)
		{
			GPSReading readingToReturn = null;

			// Readings without a WGS84 coordinate are rejected. A first reading, or one with
			// forceOutput set, passes with no threshold checks.
			if (inputReading == null || inputReading.Coordinate == null || inputReading.Coordinate.Refsys != RefsysType.WGS84)
			{
				throw new ArgumentException("Invalid GPS reading parameter.", "inputReading");
			}
			else if (forceOutput || LastOutputReading == null)
			{
				readingToReturn = inputReading;
			}
			else
			{
				// In the time, speed and heading tests, gaining a value that the last output
				// lacked also counts as a change and passes the reading.
				if (AllowedTimeDiffSeconds != null)
				{
					if ((!LastOutputReading.TimeStampSpecified && inputReading.TimeStampSpecified) 
					    || (LastOutputReading.TimeStampSpecified && inputReading.TimeStampSpecified
					    && (inputReading.TimeStampGMTNullable.Value - LastOutputReading.TimeStampGMTNullable.Value).TotalSeconds > AllowedTimeDiffSeconds.Value))
					{
						readingToReturn = inputReading;
					}
				}

				if (readingToReturn == null && AllowedSpeedDiffKmH != null)
				{
					if ((!LastOutputReading.SpeedSpecified && inputReading.SpeedSpecified)
					    || (LastOutputReading.SpeedSpecified && inputReading.SpeedSpecified
					    && Math.Abs(inputReading.SpeedKmHNullable.Value - LastOutputReading.SpeedKmHNullable.Value) > AllowedSpeedDiffKmH.Value))
					{
						readingToReturn = inputReading;
					}
				}

				if (readingToReturn == null && AllowedHeadingDiff != null)
				{
					if ((!LastOutputReading.HeadingSpecified && inputReading.HeadingSpecified)
					    || (LastOutputReading.HeadingSpecified && inputReading.HeadingSpecified
					    && HeadingDiff(inputReading.HeadingNullable.Value, LastOutputReading.HeadingNullable.Value) > AllowedHeadingDiff.Value))
					{
						readingToReturn = inputReading;
					}
				}

				if (readingToReturn == null && AllowedPositionDiffMeters != null)
				{
					// Squares the limit to compare with the squared distance, which avoids a
					// square root.
					if (inputReading.Coordinate.SimpleDistanceToSquared(LastOutputReading.Coordinate) > AllowedPositionDiffMeters.Value * AllowedPositionDiffMeters.Value)
					{
						readingToReturn = inputReading;
					}
				}

				if (readingToReturn == null && AllowedExtrapolatedPositionDiffMeters != null)
				{
					double distance;
					// Measures the distance from the line through the last two outputs. While only
					// one output exists, this test always passes.
					if (PreviousToLastOutputReading == null 
						|| inputReading.Coordinate.DistanceSquaredToLineLatLong(PreviousToLastOutputReading.Coordinate, LastOutputReading.Coordinate, out distance, true, false) 
						> AllowedExtrapolatedPositionDiffMeters.Value * AllowedExtrapolatedPositionDiffMeters.Value)
					{
						readingToReturn = inputReading;
					}
				}
			}

			// LastInputReading updates on every call, but the output history shifts only when a
			// reading passes, so a run of rejected readings is always compared with the same last
			// output.
			LastInputReading = inputReading;
			if (readingToReturn != null)
			{
				PreviousToLastOutputReading = LastOutputReading;
				LastOutputReading = readingToReturn;
			}

			return readingToReturn;
		}

		/// <summary>
		/// Returns the smaller angle between two headings in degrees. For example, 350 and 10 give
		/// an absolute difference of 340, which is over 180, so the result is 20.
		/// </summary>
		private double HeadingDiff(double heading1, double heading2)
		{
			double diff = Math.Abs(heading1 - heading2);

			if (diff > 180)
			{
				return 360-diff;
			}
			else
			{
				return diff;
			}
		}

		#endregion

	}
}
