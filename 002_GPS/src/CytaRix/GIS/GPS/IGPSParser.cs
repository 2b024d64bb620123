/*
 * Turns one raw data string into a GPSReading.
 */
namespace CytaRix.GIS.GPS
{
	public interface IGPSParser
	{
		GPSReading Parse(string strData);
	}
}
