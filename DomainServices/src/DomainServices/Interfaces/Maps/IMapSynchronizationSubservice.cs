/*
 * Declares publish operations for map-level changes: creation, renaming, deletion, exiting,
 * editing requests and property updates. Every method takes a site id. All except the property
 * update also take the map id and a timestamp, while the property update takes a mission id
 * instead.
 */
using MapWriteAccessStatus = Common.Enums.EntityEnums.MapWriteAccessStatus;
using Contracts.Maps;
using DomainServices.Contracts.Maps;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
    public interface IMapSynchronizationSubservice
    {
        Task PublishCreateMapEvent(CreateMapContract createMapContract, Guid mapId, DateTime dateCreated, Guid siteId);

        Task PublishEditNameMapEvent(UpdateMapNamesContract updateMapNamesContract, Guid mapId, DateTime dateCreated, Guid siteId);

        Task PublishDeleteMapAsyncEvent(Guid mapId, DateTime dateCreated, Guid siteId);

        Task PublishExitMapAsyncEvent(Guid mapId, DateTime dateCreated, Guid siteId);

        /// <summary>
        /// An editing request carries the resulting write access status rather than a contract.
        /// </summary>
        Task PublishRequestMapForEditingEvent(MapWriteAccessStatus writeAccessStatus, Guid mapId, DateTime dateCreated, Guid siteId);

        /// <summary>
        /// Publish map properties(sharingOption, editOwner) update to the other sites
        /// </summary>
        /// <param name="contract"></param>
        /// <param name="missionId"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        Task PublishUpdateMapPropertiesEvent(UpdateMapSharingOptionsContract contract, Guid missionId, Guid siteId);
    }
}
