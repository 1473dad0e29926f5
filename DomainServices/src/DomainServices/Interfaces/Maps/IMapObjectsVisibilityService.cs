/*
 * Declares reading a map's object item visibility, optionally for a mission, and saving it from a
 * layer event contract.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.Events;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
	public interface IMapObjectsVisibilityService
	{
		Task<MapObjectItemsContract> GetMapObjectItems(Guid mapId, Guid? missionId = null);

		Task<OperationResultContract> SaveMapObjectItems(MapLayerEventContract contract);
	}
}
