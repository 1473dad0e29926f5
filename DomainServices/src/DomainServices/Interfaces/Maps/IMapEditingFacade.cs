using MapStreamingMode = Common.Enums.EntityEnums.MapStreamingMode;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.State;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
	/// <summary>
	/// Editing lifecycle of a map: request, overtake, refresh, commit, exit and unload, plus
	/// sharing options and streaming mode.
	/// </summary>
	public interface IMapEditingFacade
	{
		/// <summary>
		/// Tries to open map for editing. If beginning of editing is not possible, chooses one of possible settings.
		/// </summary>
		/// <param name="mapId"></param>
		/// <param name="dateModified"></param>
		/// <returns></returns>
		Task<RequestMapForEditingResultContract> RequestMapForEditingAsync(Guid mapId, DateTime? dateModified = null);

		/// <summary>
		/// request edit for map after overtake request
		/// </summary>
		/// <param name="mapId"></param>
		/// <returns></returns>
		Task<RequestMapForEditingResultContract> RequestMapForEditingSubsequentAsync(Guid mapId);

		/// <summary>
		/// request refresh for map after overtake request
		/// </summary>
		/// <param name="mapId"></param>
		/// <returns></returns>
		Task<RequestMapForEditingResultContract> RequestMapForRefreshSubsequentAsync(Guid mapId);

		/// <summary>
		/// unload map -> exit editing and set status to unused if no client uses it
		/// </summary>
		/// <param name="mapId"></param>
		/// <returns></returns>
		Task<OperationResultContract> UnloadMapAsync(Guid mapId);

		/// <summary>
		/// Tries to exit editing, if possible.
		/// </summary>
		/// <param name="mapId"></param>
		/// <param name="sendNotication"></param>
		/// <returns></returns>
		Task<OperationResultContract> ExitEditingAsync(Guid mapId, bool sendNotication = true);

		/// <summary>
		///  update the persistence data cache with current state of the map and update the date modified or
		///  create first cache version after map creation
		/// </summary>
		/// <param name="mapId"></param>
		Task<OperationResultContract> CommitChangesAsync(Guid mapId);

		/// <summary>
		/// get sharing options (view- and/or edit-right) for ROs in the same mission
		/// </summary>
		/// <param name="mapId"></param>
		/// <returns></returns>
		Task<GetMapSharingOptionsContract> GetMapSharingOptionsAsync(Guid mapId);

		/// <summary>
		/// update the sharing options (view- and/or edit-right) for ROs in the same mission
		/// </summary>
		/// <param name="contract"></param>
		/// <returns></returns>
		Task<OperationResultContract> UpdateMapSharingOptionsAsync(UpdateMapSharingOptionsContract contract);

        /// <summary>
        /// update the sharing options (view- and/or edit-right) for ROs in the same mission from an event
        /// </summary>
        /// <param name="contract"></param>
        /// <returns></returns>
        Task UpdateMapSharingOptionsAsyncFromEvent(UpdateMapSharingOptionsContract contract);

		/// <summary>
		/// Response to map overtaking request
		/// </summary>
		/// <param name="contract"></param>
		/// <returns></returns>
		Task<OperationResultContract> RespondMapOvertakingRequestAsync(RespondMapRequestContract contract);

		/// <summary>
		/// Get elements contained in linked map.
		/// </summary>
		/// <param name="mapId">Current map id.</param>
		/// <param name="linkedMapId">Map link.</param>
		/// <returns></returns>
		Task<IEnumerable<GetMapElementStateContract>> GetLinkedMapElementsAsync(Guid mapId, Guid linkedMapId);

		/// <summary>
		/// Get first available map of mission, status is unused
		/// </summary>
		/// <param name="missionId">Mission id.</param>
		/// <returns></returns>
		Task<FirstAvailableMapContract> GetFirstAvailableMap(Guid missionId);


		/// <summary>
		/// Cancel takeover request
		/// </summary>
		/// <param name="mapId"></param>
		/// <returns></returns>
		Task<OperationResultContract> CancelTakeoverRequest(Guid mapId);

		/// <summary>
		/// Switch map streaming mode.
		/// </summary>
		/// <param name="mapId"></param>
		/// <param name="newStreamingMode"></param>
		/// <returns></returns>
		Task SwitchMapStreamingMode(Guid mapId, MapStreamingMode newStreamingMode);
	}
}
