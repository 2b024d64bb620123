using System;

namespace MobiWinLoco.General.Models
{
	/// <summary>
	/// A vehicle login kept on the device for the login screen and for offline login.
	/// </summary>
	public class LoginCredentialsModel
	{
		public int Id { get; set; }
		public DateTime LastUsed { get; set; }
		public string CustomerCode { get; set; }
		public string VehicleNumber { get; set; }
		public string VehicleName { get; set; }
		public int VehicleId { get; set; }
		public int VehicleStatusNumber { get; set; }
		public int VehicleGroupId { get; set; }
		public int VehicleTypeId { get; set; }

		/// <summary>
		/// A vehicle id of -1 marks a login that cannot be used offline.
		/// </summary>
		public bool Valid
		{
			get { return VehicleId != -1; }
		}
	}
}
