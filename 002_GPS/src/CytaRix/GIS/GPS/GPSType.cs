/*
 * Lists location source kinds; the factory builds receivers for only two of them.
 */
namespace CytaRix.GIS.GPS
{
	public enum GPSType
	{
		UNKNOWN,
		ANDROID_GPS,
		ANDROID_GPS_AND_NETWORK,
		ANDROID_FUSED
	}
}
