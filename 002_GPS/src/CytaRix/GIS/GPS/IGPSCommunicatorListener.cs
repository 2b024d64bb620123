/*
 * Callbacks that receive raw strings and open or closed state changes from a communicator.
 */
namespace CytaRix.GIS.GPS
{
	public interface IGPSCommunicatorListener
	{
		void GPSCommunicator_DataReceived(string strData);
		void GPSCommunicator_GPSConnectionStateChanged(bool bOpen);
	}
}
