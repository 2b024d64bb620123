/*
 * Local store contract for finish material load requests: add one, read a batch sized by iTake,
 * delete by Guid ids.
 */
using System;
using System.Collections.Generic;
using FenreTor.AppService.MaterialLoadServiceConsumer;

namespace MobiWinLoco.General.Repositories
{
	public interface IFinishMaterialLoadRequestRepository
	{
		bool Insert(FinishMaterialLoadRequest finishRequest);
		List<FinishMaterialLoadRequest> GetFinishMaterialLoads(int iTake);
		bool Delete(params Guid[] finishMaterialLoadIds);
	}
}
