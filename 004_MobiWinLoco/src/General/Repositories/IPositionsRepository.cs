/*
 * Positions in the local store: add one, read a batch sized by take, delete a list of ids.
 */
using System.Collections.Generic;
using FenreTor.AppService.PositionServiceConsumer;

namespace MobiWinLoco.General.Repositories
{
	public interface IPositionsRepository
	{
		bool Insert(PositionModel position);
		List<PositionModel> GetPositions(int take);
		bool Delete(List<int> positionIds);
	}
}
