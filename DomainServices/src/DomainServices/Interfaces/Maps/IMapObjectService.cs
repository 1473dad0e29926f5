using DomainServices.Contracts.Common;
using DomainServices.Contracts.MapObjects.Damages;
using DomainServices.Contracts.MapObjects.LandmarkObject;
using DomainServices.Contracts.MapObjects.MapMarkers;
using DomainServices.Contracts.MapObjects.Messages;
using DomainServices.Contracts.MapObjects.Missions;
using DomainServices.Contracts.MapObjects.OrganogramAreas;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Contracts.MapObjects.Victims;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.MapObjects.Telemetry;

namespace DomainServices.Interfaces.Maps
{
	/// <summary>
	/// Reads and updates markers on maps and missions: mission, victim, organogram area, map,
	/// resource, damage, message, landmark and SSR markers, plus telemetry.
	/// </summary>
	public interface IMapObjectService
	{
		#region MissionMarkers

		/// <summary>
		/// Get all Mission Markers is sub groups of mission, asociated with the given map.
		/// </summary>
		/// <param name="mapId">Id of the map containing the Markers.</param>
		/// <returns></returns>
		Task<IEnumerable<GetMissionMarkerContract>> GetMissionMarkersAsync(Guid mapId);

		#endregion

		#region VictimMarkers

		/// <summary>
		/// Get all victim markers for a given mission.
		/// </summary>
		/// <param name="missionId">Id of the mission from which you want to get the victim markers.</param>
		/// <returns></returns>
		Task<IEnumerable<GetVictimMarkerContract>> GetVictimMarkersByMissionAsync(Guid missionId);

		/// <summary>
		/// Get all victim markers for a given map.
		/// </summary>
		/// <param name="mapId">Id of the map from which you want to get the victim markers.</param>
		/// <returns></returns>
		Task<IEnumerable<GetVictimMarkerContract>> GetVictimMarkersAsync(Guid mapId);

		/// <summary>
		/// Updates a victim marker on a map.
		/// </summary>
		/// <param name="contract">Containing the data for the marker editing.</param>
		/// <returns></returns>
		Task<OperationResultContract> UpdateVictimMarkerAsync(UpdateVictimMarkerContract contract);

        #endregion

        #region OrganogramAreaMarkers

        /// <summary>
        /// Gets all organogram areas on a map.
        /// (An OrganogramArea is an area with special properties. i.e. landmarks or first aid or decon sites.)
        /// </summary>
        /// <param name="mapId">Id of the map from which you want to get the organogram areas.</param>
        /// <returns></returns>
        Task<IEnumerable<GetOrganogramAreaMarkerContract>> GetOrganogramAreaMarkersAsync(Guid mapId);

		/// <summary>
		/// Gets all organogram areas in the mission associated with the map.
		/// (An OrganogramArea is an area with special properties. i.e. landmarks or first aid or decon sites.)
		/// </summary>
		/// <param name="missionId">Id of the mission from which you want to get the organogram areas.</param>
		/// <returns></returns>
		Task<IEnumerable<GetOrganogramAreaMarkerContract>> GetOrganogramAreaMarkersByMissionAsync(Guid missionId);

		/// <summary>
		/// shouldCheckPermissions defaults to true. Passing false skips the permission check, as
		/// synchronized changes from other sites do. A null date leaves the timestamp to the
		/// implementation.
		/// </summary>
		Task<OperationResultContract> UpdateOrganogramAreaMarkerAsync(UpdateOrganogramAreaMarkerContract contract, DateTime? dateModified = null, bool shouldCheckPermissions = true);

		/// <summary>
		/// Same optional date and permission flag as the update methods in this group.
		/// </summary>
		Task<OperationResultContract> DeleteOrganogramAreaMarkerAsync(Guid mapId, Guid organogramAreaId, DateTime? dateDeleted = null, bool shouldCheckPermissions = true);

		#endregion

		#region MapMarkers

		/// <summary>
		/// Gets all map markers for a given map.
		/// </summary>
		/// <param name="mapId">Id of the map containing the markers.</param>
		/// <returns></returns>
		Task<IEnumerable<GetMapMarkerContract>> GetMapMarkersAsync(Guid mapId);

		/// <summary>
		/// Create a map marker.
		/// </summary>
		/// <param name="contract"></param>
		/// <param name="dateCreated"></param>
		/// <param name="shouldCheckPermissions"></param>
		/// <returns></returns>
		Task<OperationResultContract> CreateMapMarkerAsync(CreateMapMarkerContract contract, DateTime? dateCreated = null, bool shouldCheckPermissions = true);

		/// <summary>
		/// Telemetry is looked up by a string id, not a Guid.
		/// </summary>
		Task<GetTelemetryContract> GetTelemetryDataForResource(string telemetryId);

		/// <summary>
		/// Update the Details of a map marker.
		/// </summary>
		/// <param name="contract"></param>
		/// <param name="dateModified"></param>
		/// <param name="shouldCheckPermissions"></param>
		/// <returns></returns>
		Task<OperationResultContract> UpdateMapMarkerAsync(UpdateMapMarkerContract contract, DateTime? dateModified = null, bool shouldCheckPermissions = true);

		Task<OperationResultContract> DeleteMapMarkerAsync(Guid mapId, Guid mapMarkerId, DateTime? dateDeleted = null, bool shouldCheckPermissions = true);

		#endregion

		#region ResourceMarkers

		/// <summary>
		/// Gets all resource markers mapped to a map or all mission resources, which dont have a map.
		/// </summary>
		/// <returns></returns>
		Task<IEnumerable<GetResourceMarkerContract>> GetAllResourceMarkersAsync();

		/// <summary>
		/// Gets all resource markers for a given map.
		/// </summary>
		/// <param name="mapId">The id of the map from which you want to get the resource markers.</param>
		/// <returns></returns>
		Task<IEnumerable<GetResourceMarkerContract>> GetResourceMarkersAsync(Guid mapId);

		/// <summary>
		/// Gets all resource markers for a given mission.
		/// </summary>
		/// <param name="missionId">Id of the mission from which you want to get the resource markers.</param>
		/// <returns></returns>
		Task<IEnumerable<GetResourceMarkerContract>> GetResourceMarkersByMissionAsync(Guid missionId);

		/// <summary>
		/// Gets all resource markers for a given map. The resource markers are separated into ROOT and Non-ROOT resources.
		/// </summary>
		/// <param name="mapId">The id of the map which contains the resource markers.</param>
		/// <returns></returns>
		Task<IEnumerable<GetResourceMarkerContract>> GetResourceMarkersSeparatedAsync(Guid mapId);

		/// <summary>
		/// Gets all resource markers for a given mission. The resource markers are separated into ROOT and Non-ROOT resources.
		/// </summary>
		/// <param name="missionId">The id of the mission which contains the resource markers.</param>
		/// <returns></returns>
		Task<IEnumerable<GetResourceMarkerContract>> GetResourceMarkersSeparatedByMissionAsync(Guid missionId);

		/// <summary>
		/// Updates the details a given resource.
		/// </summary>
		/// <param name="contract">Contains the id of the resource containing the data for the editing, as well as the actual data to be set.</param>
		/// <param name="dateModified"></param>
		/// <param name="shouldCheckPermissions"></param>
		/// <returns></returns>
		Task<OperationResultContract> UpdateResourceMarkerAsync(UpdateResourceMarkerContract contract, DateTime? dateModified = null, bool shouldCheckPermissions = true);

		/// <summary>
		/// The resource is addressed together with its map id.
		/// </summary>
		Task<OperationResultContract> DeleteResourceMarkerAsync(Guid mapId, Guid resourceId, DateTime? dateDeleted = null, bool shouldCheckPermissions = true);
        #endregion

        #region Damage Markers

        Task<IEnumerable<GetDamageMarkerContract>> GetDamageMarkersAsync(Guid mapId);

		Task<OperationResultContract> UpdateDamageMarkerAsync(UpdateDamageMarkerContract contract, DateTime? dateModified = null, bool shouldCheckPermissions = true);

		Task<OperationResultContract> DeleteDamageMarkerAsync(Guid mapId, Guid damageId, DateTime? dateDeleted = null, bool shouldCheckPermissions = true);

        #endregion

        #region MessageMarkers

        Task<IEnumerable<GetMessageMarkerContract>> GetMessageMarkersByMissionAsync(Guid missionId);

        /// <summary>
        /// Gets all messages for a given map.
        /// </summary>
        /// <param name="mapId">The id of the map from which you want to get the messages.</param>
        /// <returns></returns>
        Task<IEnumerable<GetMessageMarkerContract>> GetMessageMarkersAsync(Guid mapId);

        /// <summary>
        /// Message markers take whole contracts and have no date or permission flag, unlike the
        /// other marker groups.
        /// </summary>
        Task<OperationResultContract> UpdateMessageMarkerAsync(UpdateMessageMarkerContract contract);

        Task<OperationResultContract> DeleteMessageMarkerAsync(DeleteMessageMarkerContract contract);
        #endregion

        #region LandmarkObjects

        Task<IEnumerable<GetLandmarkObjectMarkerContract>> GetLandmarkObjectMarkersAsync(Guid mapId);

		/// <summary>
		/// Hides the person, which was searched with the SSR app.
		/// </summary>
		/// <param name="mapId"></param>
		/// <param name="ssrSearchResultId"></param>
		/// <param name="personIndex"></param>
		/// <returns></returns>
		Task<OperationResultContract> HideSSRPersonSearchOnMap(Guid mapId, Guid ssrSearchResultId, int personIndex);

		/// <summary>
		/// Get SSR Person Founds in the remembered area.
		/// </summary>
		/// <param name="mapId"></param>
		/// <returns></returns>
		Task<IEnumerable<GetSSRPersonFoundMarkerContract>> GetSSRPersonFoundMarkers(Guid mapId);

        #endregion

        #region Telemetry

        Task<GetTelemetryContract> GetTelemetryDataForVictim(string telemetryId);

		#endregion

		Task<IEnumerable<GetDepartmentMarkerContract>> GetDepartmentMarkerAsync(Guid mapId);

		Task<IEnumerable<GetResourceMarkerContract>> GetResourceMarkersForDepartmentAsync();

		/// <summary>
		/// Both dates are nullable, so either end of the history range may be left open.
		/// </summary>
		Task<IEnumerable<ResourceMarkerHistoryDto>> GetResourceMarkerHistoryAsync(
			Guid mapId,
			Guid missionId,
			Guid resourceId,
			DateTime? startDate,
			DateTime? endDate);
    }
}
