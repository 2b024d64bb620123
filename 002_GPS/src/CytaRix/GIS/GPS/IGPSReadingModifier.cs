/*
 * Transforms a GPSReading and returns the reading to use in its place.
 */
namespace CytaRix.GIS.GPS
{
	public interface IGPSReadingModifier
	{
		GPSReading Modify(GPSReading gpsReading);
	}
}
