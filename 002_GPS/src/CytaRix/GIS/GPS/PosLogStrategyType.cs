namespace CytaRix.GIS.GPS
{
	/// <summary>
	/// Strategy numbers of the PosLogStrategy setting; any other value means TimeInterval.
	/// </summary>
	public enum PosLogStrategyType
	{
		TimeInterval = 1,
		Bluetex = 2,
		Accelerometer = 3,
		Debug = 4
	}
}
