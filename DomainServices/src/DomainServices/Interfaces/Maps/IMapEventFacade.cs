/*
 * Declares entry points for adding map events and for reading back the most recent event of each
 * kind. AddEventAsync is overloaded for map, element, layer, resource layer and linked map
 * contracts, so the argument's compile-time type selects the overload. Simulation events are added
 * as a list of element contracts.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.Events;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
	public interface IMapEventFacade
	{
		Task<OperationResultContract> AddEventAsync(MapEventContract contract);

		Task<OperationResultContract> AddEventAsync(MapElementEventContract contract);

		/// <summary>
		/// Adds simulation events and sends them to queue
		/// </summary>
		/// <param name="contracts">A list of simulation events contracts.</param>
		/// <returns></returns>
		Task<OperationResultContract> AddSimulationEventAsync(List<MapElementEventContract> contracts);

		Task<OperationResultContract> AddEventAsync(MapLayerEventContract contract);

		Task<OperationResultContract> AddEventAsync(MapResourceLayerEventContract contract);

		Task<OperationResultContract> AddEventAsync(MapLinkedMapEventContract contract);

		/// <summary>
		/// All five GetLast methods share one result type, so the caller knows which kind of event
		/// it holds only by the method it called.
		/// </summary>
		Task<GetLastEventResultContract> GetLastMapElementEventAsync(GetLastMapElementEventContract contract);

		Task<GetLastEventResultContract> GetLastMapLayerEventAsync(GetLastMapLayerEventContract contract);

		Task<GetLastEventResultContract> GetLastMapResourceLayerEventAsync(GetLastMapResourceLayerEventContract contract);

		Task<GetLastEventResultContract> GetLastMapEventAsync(GetLastMapEventContract contract);

		Task<GetLastEventResultContract> GetLastMapLinkedMapEventAsync(GetLastMapLinkedMapEventContract contract);
	}
}
