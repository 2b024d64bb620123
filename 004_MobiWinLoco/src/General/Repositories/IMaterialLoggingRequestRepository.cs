/*
 * Local store contract for material logging requests: add one, read a batch sized by iTake, delete
 * those whose Guids are listed.
 */
using System;
using System.Collections.Generic;
using FenreTor.AppService.MaterialLoadServiceConsumer;

namespace MobiWinLoco.General.Repositories
{
	public interface IMaterialLoggingRequestRepository
	{
		bool Insert(MaterialLoggingRequest materialLoggingRequest);
		List<MaterialLoggingRequest> GetMaterialLoggings(int iTake);
		bool Delete(List<Guid> materialLoggingIds);
	}
}
