/*
 * Maps a GPSType to an AndroidGPSReceiver built on the given Android context. ANDROID_GPS gets the
 * plain receiver and ANDROID_GPS_AND_NETWORK passes true as the second argument. Every other value
 * throws NotSupportedException.
 */
using System;
using Android.Content;

namespace CytaRix.GIS.GPS
{
	public class GPSReceiverFactory
	{
		public static GPSReceiver CreateGPSReceiver(GPSType gpsType, Context context)
		{
			GPSReceiver gpsReceiver = null;
			
			switch (gpsType)
			{
			case GPSType.ANDROID_GPS:
				gpsReceiver = new AndroidGPSReceiver(context);
				break;
				
			case GPSType.ANDROID_GPS_AND_NETWORK:
				gpsReceiver = new AndroidGPSReceiver(context, true);
				break;

			case GPSType.ANDROID_FUSED:
			case GPSType.UNKNOWN:
			default:
				throw new NotSupportedException(string.Format("GPSReceiverFactory can't create a GPSReceiver with GPSType={0}.", 
					gpsType.ToString()));
			}
			
			return gpsReceiver;
		}
	}
}
