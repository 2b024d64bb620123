namespace MobiWinLoco.General.Repositories
{
	/// <summary>
	/// The local stores the app buffers its data in until it is sent.
	/// </summary>
	public interface IRepositories
	{
		IPositionsRepository Positions { get; }
		IMaterialLoadRepository MaterialLoads { get; }
		IMaterialLoadRequestRepository MaterialLoadRequests { get; }
		IFinishMaterialLoadRequestRepository FinishMaterialLoadRequests { get; }
		IMaterialLoggingRequestRepository MaterialLoggingRequests { get; }
		IProjectChangeRequestRepository ProjectChangeRequests { get; }
		ILoginCredentialsRepository LoginCredentials { get; }
	}
}
