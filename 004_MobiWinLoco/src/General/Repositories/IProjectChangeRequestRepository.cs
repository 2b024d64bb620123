/*
 * Project change requests in the local store: add one, read a batch sized by take, delete by
 * integer ids.
 */
using System.Collections.Generic;
using FenreTor.AppService.MaterialLoadServiceConsumer;

namespace MobiWinLoco.General.Repositories
{
	public interface IProjectChangeRequestRepository
	{
		bool Insert(ProjectChangeRequest request);
		List<ProjectChangeRequest> GetProjectChangeRequests(int take);
		bool Delete(params int[] projectChangeRequestIds);
	}
}
