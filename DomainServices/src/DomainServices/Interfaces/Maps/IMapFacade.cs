using MapLayerType = Common.Enums.EntityEnums.MapLayerType;
using Contracts.Maps;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.DefaultMapSettings;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.MissionMapLayers;
using DomainServices.Contracts.Maps.State;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
	/// <summary>
	/// Creation, naming, deletion, restore, status queries, layers and settings for maps within a
	/// mission.
	/// </summary>
	public interface IMapFacade
	{
		/// <summary>
		/// Creates MapContract, sets the creating user and sends persistence data to MapCache
		/// </summary>
		/// <param name="contract">[Required] CreateMapContract required for map creation.</param>
		/// <param name="shouldEmitEvent">[Optional] determines wether map creation event shouldbe sent</param>
		/// <param name="isFromSynchronization">[Optional] boolean flag for InitialMap marker</param>
		/// <param name="mapId">[Optional] Id of the map that should be created</param>
		/// <param name="dateCreated">[Optional] Date of the map that should be created</param>
		/// <returns></returns>
		Task<CreateMapResultContract> CreateMapAsync(CreateMapContract contract, bool shouldEmitEvent = true, bool isFromSynchronization = false, Guid? mapId = null, DateTime? dateCreated = null, Guid? basemapId = null);

		/// <summary>
		/// Creates MapContract, sets the creating user and sends persistence data to MapCache
		/// </summary>
		/// <param name="contract"></param>
		/// <returns></returns>
		Task<CreateMapResultContract> CreateMapAsync(AddEditInitialMapContract contract);

		/// <summary>
		/// A null dateModified leaves the timestamp choice to the implementation. A given value
		/// lets synchronized changes keep the source site's time.
		/// </summary>
		Task<OperationResultContract> UpdateMapNamesAsync(UpdateMapNamesContract contract, DateTime? dateModified = null);

		/// <summary>
		/// Deletion can be undone through RestoreMapAsync, and deleted maps stay queryable through
		/// the deleted-status methods.
		/// </summary>
		Task<OperationResultContract> DeleteMapAsync(Guid mapId, DateTime? dateDeleted = null);

		Task<MapStatusResultContract> GetMapStatusAsync(Guid mapId, bool isLockMission = false);

		Task<IEnumerable<MapStatusResultContract>> GetAllEditedAsync(Guid missionId);

		Task<IEnumerable<MapStatusResultContract>> GetAllEditedByCurrentUserAsync(Guid missionId);

		Task<IEnumerable<MapStatusResultContract>> GetAllInMissionAsync(Guid missionId);

		/// <summary>
		/// onlyCurrentlyEdited narrows the result to linking maps that are being edited right now.
		/// </summary>
		Task<IEnumerable<MapLinkingStatusContract>> GetLinkingMapsAsync(Guid mapId, bool onlyCurrentlyEdited);

		Task<DefaultMapSettingsContract> GetDefaultMapSettings();

		/// <summary>
		/// Returns a string, not a number, so callers must not do arithmetic on it.
		/// </summary>
		Task<string> GetNextMapNumber(Guid missionId);

		/// <summary>
		/// Name checks exist both as an operation result here and as a bool in
		/// IsMapNameUniqueAsync, and the two are scoped differently by their arguments.
		/// </summary>
		Task<OperationResultContract> ValidateMapName(ValidateMapNameContract validateNameContract);

		Task<OperationResultContract> RestoreMapAsync(Guid mapId);

		/// <summary>
		/// Get Deleted Maps Status
		/// </summary>
		/// <param name="missionId">Mission Id of the Map</param>
		/// <returns></returns>
		Task<IEnumerable<MapStatusResultContract>> GetAllDeletedInMissionAsync(Guid missionId);

		/// <summary>
		/// Get Deleted Map Status
		/// </summary>
		/// <param name="mapId">Id of the deleted map</param>
		/// <returns></returns>
		Task<MapStatusResultContract> GetDeletedMapStatusAsync(Guid mapId);

		/// <summary>
		/// Assign all mission maps to mission department members.
		/// and each member in the department can access them.
		/// </summary>
		/// <param name="missionId">Mission Id of the Map</param>
		/// <returns></returns>
		Task AssignMissionMapsToMissionDepartment(Guid missionId);

		/// <summary>
		/// Get departments for the mission map layers
		/// </summary>
		/// <param name="mapId">The Id of the map from which you want to get the departments.</param>
		/// <param name="missionId">The Id of the mission to which this map belongs to.</param>
		/// <returns></returns>
		Task<IEnumerable<MissionMapDepartmentContract>> GetDepartmentsForMissionMapLayersAsync(Guid mapId, Guid missionId);

		/// <summary>
		/// Get mission layers and their status aka. isViewableAssigned, isEditableAssigned and isVisibleInDepartment  
		/// for all departments in this mission. 
		/// ___
		/// This method will never return null, but instead in case of no associated list with the mission, it will return an empty list.
		/// </summary>
		/// <param name="mapId">Id of the map containing the layers.</param>
		/// <param name="missionId">Id of the mission containing the layers.</param>
		/// <param name="departmentId">[Optional] Id of the department to which the layers need to be sent.</param>
		/// <param name="sortingFilter">Sorting and filtering criteria for the returned layers. If not applicable, all the layers will be returned.</param>
		/// <returns></returns>
		Task<IEnumerable<MissionMapLayerContract>> GetMissionMapLayersAsync(Guid mapId, Guid missionId, Guid? departmentId, SortingFilterContract sortingFilter);

        /// <summary>
        /// Try to TakeAway from user All maps that are still in use by user.
        /// Uses SignalR to notify users that they need to take away the maps
        /// </summary>
        /// <returns></returns>
        Task<MapTakeawayResultContract> TakeAwayAllMapsFromUser();

		Task<IEnumerable<MapPredefinedLayerContract>> GetPredefinedLayersContractAsync(Guid mapId);

		Task<IEnumerable<MapPredefinedLayerContract>> GetPredefinedCockpitLayersContractAsync();

		Task<OperationResultContract> CreatePredefinedLayersForMapAsync(AddPredefinedLayersContract addPredefinedlayersContract);

		Task<HydrantsLayerContract> GetHydrantsLayerContractAsync();

		Task<GridLayerContract> GetGridLayerContractAsync();


		/// <summary>
		/// Check if the given OfflineMap is used by any map.
		/// Returns true if the OfflineMap is in use.
		/// </summary>
		/// <param name="layerType"></param>
		/// <param name="fileNameWithExtension"></param>
		/// <returns></returns>
		Task<bool> IsOfflineLayerInUse(MapLayerType layerType, string fileNameWithExtension);

        Task<IEnumerable<MapStatusResultContract>> GetUserAllMapsInfo(Guid missionId);

		Task<GetGeocodeLocatorSettingContract> GetGeocodeLocatorSettingAsync();

		Task<GetGeometryServiceSettingContract> GetGeometryServiceSettingsAsync();

		Task<bool> IsMapNameUniqueAsync(Guid missionId, string mapName);
	}
}
