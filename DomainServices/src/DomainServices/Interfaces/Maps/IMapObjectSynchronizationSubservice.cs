/*
 * Declares publish operations for marker changes: organogram area updates and deletes, map marker
 * creates, updates and deletes, resource marker updates and deletes, and damage marker updates and
 * deletes. Each method takes the map id and a timestamp, along with an update contract, the id of
 * the removed object, or both.
 */
using DomainServices.Contracts.MapObjects.Damages;
using DomainServices.Contracts.MapObjects.MapMarkers;
using DomainServices.Contracts.MapObjects.OrganogramAreas;
using DomainServices.Contracts.MapObjects.Resources;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
    public interface IMapObjectSynchronizationSubservice
    {
        #region OrganogramAreaMarkers

        Task PublishUpdateOrganogramAreaMarker(Guid mapId, UpdateOrganogramAreaMarkerContract updateOrganogramAreaMarkerContract, DateTime dateModified);

        Task PublishDeleteOrganogramAreaMarker(Guid mapId, Guid organogramAreaId, DateTime dateModified);

        #endregion

        #region MapMarkers

        /// <summary>
        /// Create is the only operation that receives the new marker's id separately from its
        /// contract.
        /// </summary>
        Task PublishCreateMapMarker(Guid markerId, Guid mapId, CreateMapMarkerContract createMapMarkerContract, DateTime dateAdded);

        Task PublishUpdateMapMarker(Guid mapId, UpdateMapMarkerContract createMapMarkerContract, DateTime dateUpdated);

        Task PublishDeleteMapMarker(Guid mapId, Guid mapMarkerId, DateTime dateDeleted);

        #endregion

        #region ResourceMarkers

        Task PublishUpdateResourceMarker(Guid mapId, UpdateResourceMarkerContract updateResourceMarkerContract, DateTime dateAdded);

        Task PublishDeleteResourceMarker(Guid mapId, Guid resourceId, DateTime dateAdded);

        #endregion

        #region Damages

        /// <summary>
        /// Only the damage methods carry the Async suffix, although every method here returns Task.
        /// </summary>
        Task PublishUpdateDamageMarkerAsync(Guid mapId, UpdateDamageMarkerContract contract, DateTime dateModified);

        Task PublishDeleteDamageMarkerAsync(Guid mapId, Guid damageId, DateTime dateDeleted);

        #endregion
    }
}
