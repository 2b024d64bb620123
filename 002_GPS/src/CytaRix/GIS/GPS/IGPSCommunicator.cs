/*
 * Contract for a GPS data link: open, close, send strings, notify a listener.
 */
namespace CytaRix.GIS.GPS
{
	public interface IGPSCommunicator
	{
		void SetListener(IGPSCommunicatorListener listener);
		
		bool Open();
		
		void Close();
		
		bool SendData(string strData);		
	}
}
