/*
 * Local store contract for material load requests: add one, read a batch sized by iTake, delete by
 * Guid ids.
 */
using System;
using System.Collections.Generic;
using FenreTor.AppService.MaterialLoadServiceConsumer;

namespace MobiWinLoco.General.Repositories
{
	public interface IMaterialLoadRequestRepository
	{
		bool Insert(MaterialLoadRequest materialLoadRequest);
		List<MaterialLoadRequest> GetMaterialLoads(int iTake);
		bool Delete(params Guid[] materialLoadIds);
	}
}
