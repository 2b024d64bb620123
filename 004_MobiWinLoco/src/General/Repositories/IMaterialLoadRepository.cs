/*
 * Local store contract for material loads: add one, read a batch sized by iTake, delete by integer
 * ids.
 */
using System.Collections.Generic;
using FenreTor.AppService.PositionServiceConsumer;

namespace MobiWinLoco.General.Repositories
{
	public interface IMaterialLoadRepository
	{
		bool Insert(MaterialLoadModel materialLoad);
		List<MaterialLoadModel> GetMaterialLoads(int iTake);
		bool Delete(params int[] materialLoadIds);
	}
}
