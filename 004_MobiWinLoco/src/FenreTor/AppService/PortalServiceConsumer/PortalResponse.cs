using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MobiWinLoco.Data;

namespace FenreTor.AppService.PortalServiceConsumer
{
	public enum eResultCode
	{
		Ok,
		InvalidCustomerProjectOrPackage,
		UnkownError
	}

	/// <summary>
	/// The portal's answer to Connect: the service address and settings of the customer, and the
	/// newest version of the app when the caller's is older (NewVersion and UpdateUrl empty otherwise).
	/// </summary>
	public class PortalResponse
	{
		public eResultCode ResultCode { get; set; }
		public string ServiceUrl { get; set; }
		public string Settings { get; set; }
		public string NewVersion { get; set; }
		public string UpdateUrl { get; set; }

		public static PortalResponse FromXml(string xml)
		{
			using (XmlReader reader = XmlReader.Create(new StringReader(xml), MobiWinLocoSettings.SafeReaderSettings()))
			{
				return (PortalResponse)new XmlSerializer(typeof(PortalResponse)).Deserialize(reader);
			}
		}
	}
}
