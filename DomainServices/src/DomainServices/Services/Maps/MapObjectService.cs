/*
 * Serves and edits the markers shown on mission maps, and also returns resource and victim
 * telemetry and resource track history. Most map-based reads first call CheckAnyPermission with
 * CanEditMap or CanWatchStream, then use mapSubservice to find the map's mission, fetch that
 * mission's current markers from a subservice for that marker kind, and wrap each DTO in a
 * contract. Most writes open a shared data context scope, require CanEditMap unless the caller
 * turns the check off, write through the subservice and then publish a synchronization event with
 * a resolved timestamp. Message marker writes also open a message synchronization scope and
 * publish through their own subservice. Track history reuses the permission-filtered resource
 * marker list, reads points from the data lake for the current site and a resolved time range,
 * groups them by mission resource and downsamples each track.
 */
using Common.Enums.EntityEnums;
using Common.Exceptions;
using static Common.Roles.RoleRights;
using DataLake.Abstractions.Query;
using DomainModel;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.MapObjects.Damages;
using DomainServices.Contracts.MapObjects.LandmarkObject;
using DomainServices.Contracts.MapObjects.MapMarkers;
using DomainServices.Contracts.MapObjects.Messages;
using DomainServices.Contracts.MapObjects.Missions;
using DomainServices.Contracts.MapObjects.OrganogramAreas;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Contracts.MapObjects.Telemetry;
using DomainServices.Contracts.MapObjects.Victims;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Victims;
using DomainServices.Dto.Administration.LandmarkObjects;
using DomainServices.Dto.Damages;
using DomainServices.Dto.MapMarkers;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Missions;
using DomainServices.Dto.OrganogramAreas;
using DomainServices.Dto.Resources;
using DomainServices.Dto.Victims;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Damages;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.MapMarkers;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.OrganogramAreas;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Victims;
using DomainServices.Security.Sessions;
using DomainServices.Services.Resources.ResourceTracking;
using Framework.DataAccess.DataContext;
using Microsoft.Extensions.Options;
using Common;
using Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Maps
{
    /// <summary>
    /// Each method that returns an OperationResultContract builds it with a success flag of true.
    /// Failures reach callers only as exceptions, such as ArgumentNullException for a null contract
    /// or ForbiddenOperationException from CheckAnyPermission. Telemetry lookups return null when
    /// no data is found.
    /// </summary>
    internal class MapObjectService : IMapObjectService
    {
        /// <summary>
        /// The mapId is used only for the access check. The markers come from
        /// missionMarkerSubservice with no map or mission filter.
        /// </summary>
        public async Task<IEnumerable<GetMissionMarkerContract>> GetMissionMarkersAsync(Guid mapId)
        {
            await this.CheckAnyPermission(mapId, this.CanEditMap, this.CanWatchStream);
            return (await this.missionMarkerSubservice.GetCurrentMarkersAsync()).Select((DomainServices.Dto.Missions.MissionMarkerDto m) => new GetMissionMarkerContract(m)).ToList<GetMissionMarkerContract>();
        }

        /// <summary>
        /// Takes the mission id directly, so this method makes no map lookup and no
        /// CheckAnyPermission call. Each marker is returned together with a telemetry contract
        /// built from it.
        /// </summary>
        public async Task<IEnumerable<GetVictimMarkerContract>> GetVictimMarkersByMissionAsync(Guid missionId)
        {
            return (await this.victimMarkerSubservice.GetCurrentMarkersAsync(missionId)).Select((VictimMarkerDto m) => new GetVictimMarkerContract(m, this.victimTelemetryContractCreator.Create(m.TelemetryId, m.TelemetryDataJson))).ToList<GetVictimMarkerContract>();
        }

        /// <summary>
        /// Needs either edit rights or stream-watch rights on the map. It then resolves the map's
        /// mission, so the victim markers returned are the ones for that mission.
        /// </summary>
        public async Task<IEnumerable<GetVictimMarkerContract>> GetVictimMarkersAsync(Guid mapId)
        {
            await this.CheckAnyPermission(mapId, this.CanEditMap, this.CanWatchStream);
            MapPropertiesDto map = await this.mapSubservice.GetMapPropertiesAsync(mapId, false);
            // Example: a map whose MissionId is M returns the current victim markers for M. Each
            // one is paired with the telemetry contract that victimTelemetryContractCreator builds
            // from its TelemetryId and TelemetryDataJson.
            return (await this.victimMarkerSubservice.GetCurrentMarkersAsync(map.MissionId)).Select((VictimMarkerDto m) => new GetVictimMarkerContract(m, this.victimTelemetryContractCreator.Create(m.TelemetryId, m.TelemetryDataJson))).ToList<GetVictimMarkerContract>();
        }

        public async Task<OperationResultContract> UpdateVictimMarkerAsync(UpdateVictimMarkerContract contract)
        {
            // The scope is opened before the null check. Its disposal at the end of the using
            // block therefore also runs when the ArgumentNullException is thrown.
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                if (contract == null)
                {
                    throw new ArgumentNullException("contract");
                }
                // MapId is nullable, and Value throws InvalidOperationException when it is null,
                // before any permission is checked. An update needs edit rights; stream-watch
                // rights are not enough.
                await this.CheckAnyPermission(contract.MapId.Value, new Func<Guid, Task<bool>>[]
                {
                    new Func<Guid, Task<bool>>(this.CanEditMap)
                });
                await this.victimMarkerSubservice.UpdateMarkerAsync(contract.ToDto(), null, true);
                return new OperationResultContract(true, "");
            }
        }

        /// <summary>
        /// This variant works from a mission id, with no permission check and no map lookup.
        /// </summary>
        public async Task<IEnumerable<GetOrganogramAreaMarkerContract>> GetOrganogramAreaMarkersByMissionAsync(Guid missionId)
        {
            return (from m in await this.organogramAreaMarkerSubservice.GetCurrentMarkersAsync(missionId)
                    select new GetOrganogramAreaMarkerContract(m)).ToList<GetOrganogramAreaMarkerContract>();
        }

        /// <summary>
        /// Needs edit or stream-watch rights on the map. The map's MissionId then selects which
        /// organogram area markers are returned.
        /// </summary>
        public async Task<IEnumerable<GetOrganogramAreaMarkerContract>> GetOrganogramAreaMarkersAsync(Guid mapId)
        {
            await this.CheckAnyPermission(mapId, this.CanEditMap, this.CanWatchStream);
            MapPropertiesDto map = await this.mapSubservice.GetMapPropertiesAsync(mapId, false);
            return (from m in await this.organogramAreaMarkerSubservice.GetCurrentMarkersAsync(map.MissionId)
                    select new GetOrganogramAreaMarkerContract(m)).ToList<GetOrganogramAreaMarkerContract>();
        }

        /// <summary>
        /// A caller can supply the change time in dateModified. When it is null, the current UTC
        /// time goes into the synchronization event. Passing false for shouldCheckPermissions skips
        /// the CanEditMap check, but the write and the publish still run.
        /// </summary>
        public async Task<OperationResultContract> UpdateOrganogramAreaMarkerAsync(UpdateOrganogramAreaMarkerContract contract, DateTime? dateModified = null, bool shouldCheckPermissions = true)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                if (contract == null)
                {
                    throw new ArgumentNullException("contract");
                }
                DateTime modified = dateModified ?? DateTime.UtcNow;
                if (shouldCheckPermissions)
                {
                    await this.CheckAnyPermission(contract.MapId.Value, new Func<Guid, Task<bool>>[]
                    {
                        new Func<Guid, Task<bool>>(this.CanEditMap)
                    });
                }
                // The write runs before the publish. If the subservice throws, no update event is
                // sent for the map.
                await this.organogramAreaMarkerSubservice.UpdateMarkerAsync(contract.ToDto(), dateModified, true);
                await this.mapObjectSynchronizationSubservice.PublishUpdateOrganogramAreaMarker(contract.MapId.Value, contract, modified);
                return new OperationResultContract(true, "");
            }
        }

        /// <summary>
        /// Deletes by organogram area id. mapId is used for the permission check and as the map the
        /// delete event is published to, and deleted is the resolved time carried by that event.
        /// </summary>
        public async Task<OperationResultContract> DeleteOrganogramAreaMarkerAsync(Guid mapId, Guid organogramAreaId, DateTime? dateDeleted = null, bool shouldCheckPermissions = true)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                DateTime deleted = dateDeleted ?? DateTime.UtcNow;
                if (shouldCheckPermissions)
                {
                    await this.CheckAnyPermission(mapId, new Func<Guid, Task<bool>>[]
                    {
                        new Func<Guid, Task<bool>>(this.CanEditMap)
                    });
                }
                // The store delete must complete before the delete event is published. An
                // exception here stops the publish.
                await this.organogramAreaMarkerSubservice.DeleteMarkerAsync(organogramAreaId, dateDeleted);
                await this.mapObjectSynchronizationSubservice.PublishDeleteOrganogramAreaMarker(mapId, organogramAreaId, deleted);
                return new OperationResultContract(true, "");
            }
        }

        /// <summary>
        /// Needs edit or stream-watch rights. It returns the map markers of the map's mission, so
        /// every map of the same mission sees the same set.
        /// </summary>
        public async Task<IEnumerable<GetMapMarkerContract>> GetMapMarkersAsync(Guid mapId)
        {
            await this.CheckAnyPermission(mapId, this.CanEditMap, this.CanWatchStream);
            MapPropertiesDto map = await this.mapSubservice.GetMapPropertiesAsync(mapId, false);
            return (from m in await this.mapMarkerSubservice.GetCurrentMarkersAsync(map.MissionId)
                    select new GetMapMarkerContract(m)).ToList<GetMapMarkerContract>();
        }

        /// <summary>
        /// Creates a map marker under the mission of the given map and publishes a create event.
        /// The new marker id is returned as the result's message string.
        /// </summary>
        public async Task<OperationResultContract> CreateMapMarkerAsync(CreateMapMarkerContract contract, DateTime? dateCreated = null, bool shouldCheckPermissions = true)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                if (contract == null)
                {
                    throw new ArgumentNullException("contract");
                }
                if (shouldCheckPermissions)
                {
                    await this.CheckAnyPermission(contract.MapId.Value, new Func<Guid, Task<bool>>[]
                    {
                        new Func<Guid, Task<bool>>(this.CanEditMap)
                    });
                }
                // The map is looked up after the permission check so the DTO can take the map's
                // MissionId. Any MissionId that ToDto set is overwritten with this value.
                MapPropertiesDto map = await this.mapSubservice.GetMapPropertiesAsync(contract.MapId.Value, false);
                CreateMapMarkerDto dto = contract.ToDto();
                dto.MissionId = map.MissionId;
                DateTime created = dateCreated ?? DateTime.UtcNow;
                // The publish needs the id returned by the subservice, so the store call must
                // finish first. The create event carries that id together with map.Id, the
                // contract and the resolved creation time.
                Guid mapMarkerId = await this.mapMarkerSubservice.CreateMarkerAsync(dto, null);
                await this.mapObjectSynchronizationSubservice.PublishCreateMapMarker(mapMarkerId, map.Id, contract, created);
                // Example: a new marker id g gives OperationResultContract(true, g.ToString()),
                // with the id in the default hyphenated 36-character Guid form.
                return new OperationResultContract(true, mapMarkerId.ToString());
            }
        }

        /// <summary>
        /// Updates a map marker and publishes the change. Passing false for shouldCheckPermissions
        /// skips the edit-rights check.
        /// </summary>
        public async Task<OperationResultContract> UpdateMapMarkerAsync(UpdateMapMarkerContract contract, DateTime? dateModified = null, bool shouldCheckPermissions = true)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                if (contract == null)
                {
                    throw new ArgumentNullException("contract");
                }
                DateTime modified = dateModified ?? DateTime.UtcNow;
                if (shouldCheckPermissions)
                {
                    await this.CheckAnyPermission(contract.MapId.Value, new Func<Guid, Task<bool>>[]
                    {
                        new Func<Guid, Task<bool>>(this.CanEditMap)
                    });
                }
                // The same resolved modified time goes to both the store update and the published
                // event.
                await this.mapMarkerSubservice.UpdateMarkerAsync(contract.ToDto(), new DateTime?(modified), true);
                await this.mapObjectSynchronizationSubservice.PublishUpdateMapMarker(contract.MapId.Value, contract, modified);
                return new OperationResultContract(true, "");
            }
        }

        /// <summary>
        /// Deletes a map marker by id. mapId is used for the permission check and to address the
        /// delete event.
        /// </summary>
        public async Task<OperationResultContract> DeleteMapMarkerAsync(Guid mapId, Guid mapMarkerId, DateTime? dateDeleted = null, bool shouldCheckPermissions = true)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                DateTime deleted = dateDeleted ?? DateTime.UtcNow;
                if (shouldCheckPermissions)
                {
                    await this.CheckAnyPermission(mapId, new Func<Guid, Task<bool>>[]
                    {
                        new Func<Guid, Task<bool>>(this.CanEditMap)
                    });
                }
                // The resolved deleted time is passed to both the store delete and the published
                // event.
                await this.mapMarkerSubservice.DeleteMarkerAsync(mapMarkerId, new DateTime?(deleted));
                await this.mapObjectSynchronizationSubservice.PublishDeleteMapMarker(mapId, mapMarkerId, deleted);
                return new OperationResultContract(true, "");
            }
        }

        /// <summary>
        /// Returns resource markers across missions: null is passed for both the mission id and the
        /// map id, with true as the third argument. This method runs no permission check.
        /// </summary>
        public async Task<IEnumerable<GetResourceMarkerContract>> GetAllResourceMarkersAsync()
        {
            IEnumerable<ResourceMarkerDto> currentMarkers = await this.missionResourceMarkerSubservice.GetCurrentMarkersAsync(null, null, true);
            return await this.getResourceMarkerContractCreator.Create(currentMarkers);
        }

        /// <summary>
        /// The department-scoped marker list is chosen entirely by the subservice. No map or
        /// permission check runs here.
        /// </summary>
        public async Task<IEnumerable<GetResourceMarkerContract>> GetResourceMarkersForDepartmentAsync()
        {
            IEnumerable<ResourceMarkerDto> currentMarkers = await this.missionResourceMarkerSubservice.GetResourceMarkersForDepartmentAsync();
            return await this.getResourceMarkerContractCreator.Create(currentMarkers);
        }

        /// <summary>
        /// Returns the map's resource markers, with stream and telemetry data removed where the
        /// caller lacks the right for that marker's service type. GetResourceMarkerHistoryAsync
        /// depends on this filtering.
        /// </summary>
        public async Task<IEnumerable<GetResourceMarkerContract>> GetResourceMarkersAsync(Guid mapId)
        {
            await this.CheckAnyPermission(mapId, this.CanEditMap, this.CanWatchStream);
            MapPropertiesDto map = await this.mapSubservice.GetMapPropertiesAsync(mapId, false);
            // A map that supports geolocation uses GetCurrentMarkersAsync; any other map uses
            // GetCurrentMarkersSeparatedAsync. Both receive the map's mission, the map id and the
            // geolocation flag, which is true in the first branch and false in the second.
            IEnumerable<ResourceMarkerDto> currentMarkers = map.IsMapSupportingGeolocation ? await this.missionResourceMarkerSubservice.GetCurrentMarkersAsync(new Guid?(map.MissionId), new Guid?(mapId), map.IsMapSupportingGeolocation)
                                                                                           : await this.missionResourceMarkerSubservice.GetCurrentMarkersSeparatedAsync(map.MissionId, new Guid?(mapId), map.IsMapSupportingGeolocation);
            // Markers are changed in place before contracts are built. A caller who lacks a right
            // still receives the marker, just without that data, rather than an error. Each marker
            // costs up to two permission calls keyed by its ServiceType.
            foreach (ResourceMarkerDto marker in currentMarkers)
            {
                if (!(await this.resourcePermissionService.CheckPermission(marker.ServiceType, EResourceManagementRights.ViewStream)))
                {
                    // Stream details are removed when the ViewStream right is missing for this
                    // marker's service type.
                    marker.StreamBasicInformation = null;
                }
                if (!(await this.resourcePermissionService.CheckPermission(marker.ServiceType, EResourceManagementRights.ViewTelemetry)))
                {
                    // Telemetry is set to an empty string, not null, when the ViewTelemetry right
                    // is missing.
                    marker.TelemetryDataJson = string.Empty;
                }
            }
            return await this.getResourceMarkerContractCreator.Create(currentMarkers);
        }

        /// <summary>
        /// Mission-based lookup with no map filter and true as the third argument. This method
        /// applies no permission check and no redaction.
        /// </summary>
        public async Task<IEnumerable<GetResourceMarkerContract>> GetResourceMarkersByMissionAsync(Guid missionId)
        {
            IEnumerable<ResourceMarkerDto> currentMarkers = await this.missionResourceMarkerSubservice.GetCurrentMarkersAsync(new Guid?(missionId), null, true);
            return await this.getResourceMarkerContractCreator.Create(currentMarkers);
        }

        /// <summary>
        /// Always uses the separated lookup for the mission, with no map id and no permission
        /// check.
        /// </summary>
        public async Task<IEnumerable<GetResourceMarkerContract>> GetResourceMarkersSeparatedByMissionAsync(Guid missionId)
        {
            IEnumerable<ResourceMarkerDto> currentMarkers = await this.missionResourceMarkerSubservice.GetCurrentMarkersSeparatedAsync(missionId, null, true);
            return await this.getResourceMarkerContractCreator.Create(currentMarkers);
        }

        /// <summary>
        /// Always uses the separated lookup, passing the map's own geolocation flag. Unlike
        /// GetResourceMarkersAsync, it applies no per-marker stream or telemetry redaction.
        /// </summary>
        public async Task<IEnumerable<GetResourceMarkerContract>> GetResourceMarkersSeparatedAsync(Guid mapId)
        {
            await this.CheckAnyPermission(mapId, this.CanEditMap, this.CanWatchStream);
            MapPropertiesDto map = await this.mapSubservice.GetMapPropertiesAsync(mapId, false);
            IEnumerable<ResourceMarkerDto> currentMarkers = await this.missionResourceMarkerSubservice.GetCurrentMarkersSeparatedAsync(map.MissionId, new Guid?(mapId), map.IsMapSupportingGeolocation);
            return await this.getResourceMarkerContractCreator.Create(currentMarkers);
        }

        /// <summary>
        /// Updates a resource marker and publishes the change. Passing false for
        /// shouldCheckPermissions skips the edit-rights check.
        /// </summary>
        public async Task<OperationResultContract> UpdateResourceMarkerAsync(UpdateResourceMarkerContract contract, DateTime? dateModified = null, bool shouldCheckPermissions = true)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                if (contract == null)
                {
                    throw new ArgumentNullException("contract");
                }
                DateTime modified = dateModified ?? DateTime.UtcNow;
                if (shouldCheckPermissions)
                {
                    await this.CheckAnyPermission(contract.MapId.Value, new Func<Guid, Task<bool>>[]
                    {
                        new Func<Guid, Task<bool>>(this.CanEditMap)
                    });
                }
                // The map lookup supplies the mission id and the geolocation flag that the
                // subservice needs to store the update. ResourceDataSourceEnum.External is passed
                // as the data source of this change.
                MapPropertiesDto map = await this.mapSubservice.GetMapPropertiesAsync(contract.MapId.Value, false);
                await this.missionResourceMarkerSubservice.UpdateMarkerAsync(contract.ToDto(), map.MissionId, map.IsMapSupportingGeolocation, new DateTime?(modified), ResourceDataSourceEnum.External);
                await this.mapObjectSynchronizationSubservice.PublishUpdateResourceMarker(contract.MapId.Value, contract, modified);
                return new OperationResultContract(true, "");
            }
        }

        /// <summary>
        /// Deletes a resource marker. The resolved deleted time is used for both the store delete
        /// and the published event.
        /// </summary>
        public async Task<OperationResultContract> DeleteResourceMarkerAsync(Guid mapId, Guid resourceId, DateTime? dateDeleted = null, bool shouldCheckPermissions = true)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                if (shouldCheckPermissions)
                {
                    await this.CheckAnyPermission(mapId, new Func<Guid, Task<bool>>[]
                    {
                        new Func<Guid, Task<bool>>(this.CanEditMap)
                    });
                }
                DateTime deleted = dateDeleted ?? DateTime.UtcNow;
                // The subservice delete needs the map's mission and geolocation flag in addition
                // to the map id and resource id.
                MapPropertiesDto map = await this.mapSubservice.GetMapPropertiesAsync(mapId, false);
                await this.missionResourceMarkerSubservice.DeleteMarkerAsync(resourceId, map.MissionId, mapId, map.IsMapSupportingGeolocation, new DateTime?(deleted));
                await this.mapObjectSynchronizationSubservice.PublishDeleteResourceMarker(mapId, resourceId, deleted);
                return new OperationResultContract(true, "");
            }
        }

        /// <summary>
        /// Needs edit or stream-watch rights, and returns the damage markers of the map's mission.
        /// </summary>
        public async Task<IEnumerable<GetDamageMarkerContract>> GetDamageMarkersAsync(Guid mapId)
        {
            await this.CheckAnyPermission(mapId, this.CanEditMap, this.CanWatchStream);
            MapPropertiesDto map = await this.mapSubservice.GetMapPropertiesAsync(mapId, false);
            return (from d in await this.damageMarkerSubservice.GetCurrentMarkersAsync(map.MissionId)
                    select new GetDamageMarkerContract(d)).ToList<GetDamageMarkerContract>();
        }

        /// <summary>
        /// Updates a damage marker and publishes the change. Passing false for
        /// shouldCheckPermissions skips the edit-rights check.
        /// </summary>
        public async Task<OperationResultContract> UpdateDamageMarkerAsync(UpdateDamageMarkerContract contract, DateTime? dateModified = null, bool shouldCheckPermissions = true)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                if (contract == null)
                {
                    throw new ArgumentNullException("contract");
                }
                DateTime modified = dateModified ?? DateTime.UtcNow;
                if (shouldCheckPermissions)
                {
                    await this.CheckAnyPermission(contract.MapId.Value, new Func<Guid, Task<bool>>[]
                    {
                        new Func<Guid, Task<bool>>(this.CanEditMap)
                    });
                }
                // The write runs before the publish, so the update event is sent only after the
                // store accepted the change.
                await this.damageMarkerSubservice.UpdateMarkerAsync(contract.ToDto(), dateModified, true);
                await this.mapObjectSynchronizationSubservice.PublishUpdateDamageMarkerAsync(contract.MapId.Value, contract, modified);
                return new OperationResultContract(true, "");
            }
        }

        /// <summary>
        /// Deletes a damage marker by id. The resolved deleted time goes to both the store delete
        /// and the event.
        /// </summary>
        public async Task<OperationResultContract> DeleteDamageMarkerAsync(Guid mapId, Guid damageId, DateTime? dateDeleted = null, bool shouldCheckPermissions = true)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                if (shouldCheckPermissions)
                {
                    await this.CheckAnyPermission(mapId, new Func<Guid, Task<bool>>[]
                    {
                        new Func<Guid, Task<bool>>(this.CanEditMap)
                    });
                }
                DateTime deleted = dateDeleted ?? DateTime.UtcNow;
                await this.damageMarkerSubservice.DeleteMarkerAsync(damageId, new DateTime?(deleted));
                await this.mapObjectSynchronizationSubservice.PublishDeleteDamageMarkerAsync(mapId, damageId, deleted);
                return new OperationResultContract(true, "");
            }
        }

        /// <summary>
        /// Mission-based variant with no permission check and no map lookup.
        /// </summary>
        public async Task<IEnumerable<GetMessageMarkerContract>> GetMessageMarkersByMissionAsync(Guid missionId)
        {
            return (from m in await this.messageMarkerSubservice.GetCurrentMarkersAsync(missionId)
                    select new GetMessageMarkerContract(m)).ToList<GetMessageMarkerContract>();
        }

        public async Task<IEnumerable<GetMessageMarkerContract>> GetMessageMarkersAsync(Guid mapId)
        {
            // The permission check is skipped only when a synchronization context exists and
            // reports that a synchronization event is being handled. With no context, ?. yields
            // null, which is not true, so the check runs.
            if (this.messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent != true)
            {
                await this.CheckAnyPermission(mapId, this.CanEditMap, this.CanWatchStream);
            }
            MapPropertiesDto map = await this.mapSubservice.GetMapPropertiesAsync(mapId, false);
            return (from m in await this.messageMarkerSubservice.GetCurrentMarkersAsync(map.MissionId)
                    select new GetMessageMarkerContract(m)).ToList<GetMessageMarkerContract>();
        }

        public async Task<OperationResultContract> UpdateMessageMarkerAsync(UpdateMessageMarkerContract contract)
        {
            // The message synchronization scope wraps the data context scope. Both are open during
            // the permission check, the write and the publish, and the inner scope is disposed
            // first.
            using (this.messageSynchronizationContextProvider.CreateSharedScope())
            {
                using (this.dataContextProvider.CreateSharedDataContextScope())
                {
                    if (contract == null)
                    {
                        throw new ArgumentNullException("contract");
                    }
                    // The edit check is skipped when the context reports that a synchronization
                    // event is being handled.
                    if (this.messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent == false)
                    {
                        await this.CheckAnyPermission(contract.MapId.Value, new Func<Guid, Task<bool>>[]
                        {
                            new Func<Guid, Task<bool>>(this.CanEditMap)
                        });
                    }
                    // Message markers publish through messageSynchronizationSubservice, not
                    // mapObjectSynchronizationSubservice. The event carries the whole contract
                    // rather than a separate timestamp.
                    await this.messageMarkerSubservice.UpdateMarkerAsync(contract.ToDto(), null, true);
                    await this.messageSynchronizationSubservice.PublishUpdateMessageMarkerEvent(contract);
                }
            }
            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Deletes a message marker within the same two nested scopes used by
        /// UpdateMessageMarkerAsync.
        /// </summary>
        public async Task<OperationResultContract> DeleteMessageMarkerAsync(DeleteMessageMarkerContract contract)
        {
            using (this.messageSynchronizationContextProvider.CreateSharedScope())
            {
                using (this.dataContextProvider.CreateSharedDataContextScope())
                {
                    if (this.messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent == false)
                    {
                        await this.CheckAnyPermission(contract.MapId, new Func<Guid, Task<bool>>[]
                        {
                            new Func<Guid, Task<bool>>(this.CanEditMap)
                        });
                    }
                    // Deletion goes by MessageId. MapId on the contract is used only for the
                    // permission check.
                    await this.messageMarkerSubservice.DeleteMarkerAsync(contract.MessageId);
                    await this.messageSynchronizationSubservice.PublishDeleteMessageMarkerEvent(contract);
                }
            }
            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Needs edit or stream-watch rights, and returns every SSR person-found marker that GetAll
        /// yields for the map's mission.
        /// </summary>
        public async Task<IEnumerable<GetSSRPersonFoundMarkerContract>> GetSSRPersonFoundMarkers(Guid mapId)
        {
            await this.CheckAnyPermission(mapId, this.CanEditMap, this.CanWatchStream);
            MapPropertiesDto map = await this.mapSubservice.GetMapPropertiesAsync(mapId, false);
            return (from x in await this.ssrPersonFoundMarkerSubservice.GetAll(map.MissionId)
                    select new GetSSRPersonFoundMarkerContract(x)).ToList<GetSSRPersonFoundMarkerContract>();
        }

        /// <summary>
        /// Hiding needs edit rights. The person is addressed by the search result id and an index
        /// within that result, and mapId serves only the permission check.
        /// </summary>
        public async Task<OperationResultContract> HideSSRPersonSearchOnMap(Guid mapId, Guid ssrSearchResultId, int personIndex)
        {
            await this.CheckAnyPermission(mapId, new Func<Guid, Task<bool>>[]
            {
                new Func<Guid, Task<bool>>(this.CanEditMap)
            });
            await this.resourceSsrDataService.HideSSRPersonFoundMarker(ssrSearchResultId, personIndex);
            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Runs the checks in the given order and stops at the first one that returns true, so
        /// later checks are never evaluated. Example: with CanEditMap then CanWatchStream, an
        /// editor passes after one check, while a viewer costs both. When no check passes, or none
        /// are given, ForbiddenOperationException is thrown.
        /// </summary>
        private async Task CheckAnyPermission(Guid mapId, params Func<Guid, Task<bool>>[] checks)
        {
            foreach (Func<Guid, Task<bool>> func in checks)
            {
                if (await func.Invoke(mapId))
                {
                    return;
                }
            }
            throw new ForbiddenOperationException();
        }

        /// <summary>
        /// Editing needs both the user's edit permission on the map and a write access status of
        /// Allowed. The status lookup runs only when the permission check succeeds.
        /// </summary>
        private async Task<bool> CanEditMap(Guid mapId)
        {
            if (!await this.userMapPermissionsService.CanEditMapAsync(mapId, true))
            {
                return false;
            }
            return await this.mapWriteAccessManager.GetWriteAccessStatusAsync(mapId, false) == MapWriteAccessStatus.Allowed;
        }

        /// <summary>
        /// Three conditions are checked in order, and each returns false early: the user may watch
        /// the map's stream, the map has streaming enabled, and the stream access status is
        /// Allowed.
        /// </summary>
        private async Task<bool> CanWatchStream(Guid mapId)
        {
            if (!await this.userMapPermissionsService.CanWatchMapStreamAsync(mapId))
            {
                return false;
            }
            if (!await this.mapSubservice.HasStreamEnabledAsync(mapId))
            {
                return false;
            }
            // Unlike the two awaited checks before it, this status lookup is synchronous.
            MapStreamAccessStatus streamAccessStatus = this.mapStreamAccessManager.GetStreamAccessStatus(mapId);
            return streamAccessStatus == MapStreamAccessStatus.Allowed;
        }

        public async Task<IEnumerable<GetLandmarkObjectMarkerContract>> GetLandmarkObjectMarkersAsync(Guid mapId)
        {
            // The license's Features are passed into every landmark contract built below.
            Licensing.License license = await this.licenseManager.GetLicense();

            await this.CheckAnyPermission(mapId, this.CanEditMap, this.CanWatchStream);
            // Landmark markers are fetched with no map or mission filter. The mapId only gates
            // access.
            return (from m in await this.landmarkObjectMarkerSubservice.GetCurrentMarkersAsync()
                    select new GetLandmarkObjectMarkerContract(m, license.Features)).ToList<GetLandmarkObjectMarkerContract>();
        }

        /// <summary>
        /// Returns null, not an empty contract, when no telemetry exists for the id. Otherwise
        /// TelemetryDataJson is deserialized into an array of telemetry rows and returned as a
        /// list.
        /// </summary>
        public async Task<GetTelemetryContract> GetTelemetryDataForResource(string telemetryId)
        {
            ResourceTelemetryDataContract telemetryData = await this.resourceTelemetryDataService.GetResourceTelemetryData(telemetryId);
            if (telemetryData != null)
            {
                return new GetTelemetryContract
                {
                    TelemetryData = (from item in telemetryData.TelemetryDataJson.ToObject<GetTelemetryRowContract[]>()
                                     select item).ToList<GetTelemetryRowContract>()
                };
            }
            return null;
        }

        /// <summary>
        /// Same shape as the resource variant, but reads victim telemetry. A missing record returns
        /// null.
        /// </summary>
        public async Task<GetTelemetryContract> GetTelemetryDataForVictim(string telemetryId)
        {
            VictimTelemetryDataContract telemetryData = await this.victimTelemetryDataService.GetVictimTelemetryData(telemetryId);
            GetTelemetryContract result;
            if (telemetryData != null)
            {
                result = new GetTelemetryContract
                {
                    TelemetryData = (from item in telemetryData.TelemetryDataJson.ToObject<GetTelemetryRowContract[]>()
                                     select item).ToList<GetTelemetryRowContract>()
                };
            }
            else
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Department markers are returned with no map or mission filter and no permission check.
        /// </summary>
        public async Task<IEnumerable<GetDepartmentMarkerContract>> GetDepartmentMarkerAsync(Guid mapId)
        {
            return (from x in await this.departmentMarkerSubservice.GetCurrentMarkersAsync()
                    select new GetDepartmentMarkerContract(x)).ToList<GetDepartmentMarkerContract>();
        }

        /// <summary>
        /// Builds one entry per resource marker visible on the map. Each entry pairs the marker's
        /// current position with downsampled track points read from the data lake for the mission's
        /// resolved time range.
        /// </summary>
        public async Task<IEnumerable<ResourceMarkerHistoryDto>> GetResourceMarkerHistoryAsync(Guid mapId, Guid missionId, Guid resourceId, DateTime? startDate, DateTime? endDate)
        {
            // Reuses GetResourceMarkersAsync, so its map permission check and redaction also apply
            // here. Passing Guid.Empty as resourceId keeps every marker; any other value keeps
            // only the markers of that resource, which may be none.
            List<GetResourceMarkerContract> markers = (await this.GetResourceMarkersAsync(mapId))
                .Where(marker => resourceId == Guid.Empty || marker.ResourceId == resourceId)
                .ToList();
            // When no marker matches, an empty list is returned before the mission, the options or
            // the data lake are touched.
            if (markers.Count == 0)
            {
                return new List<ResourceMarkerHistoryDto>();
            }

            // The mission may be null. Its start and end dates then reach Resolve as null through
            // the ?. operator.
            GetMissionContract mission = await this.missionService.Get(missionId);
            // CurrentValue is read on each call, so changed tracking options apply from the next
            // request.
            ResourceTrackingOptions options = this.resourceTrackingOptions.CurrentValue;
            // Resolve combines the requested dates, the mission's dates, the configured maximum
            // range in days and the current UTC time into the query range.
            ResourceTrackQueryRange range = ResourceTrackQueryRange.Resolve(
                startDate,
                endDate,
                mission?.StartDate,
                mission?.EndDate,
                options.MaximumQueryRangeInDays,
                DateTime.UtcNow);

            // An empty range skips the data lake read entirely, and every marker then gets an
            // empty history.
            Dictionary<Guid, List<ResourceTrackPoint>> tracks = range.IsEmpty
                ? new Dictionary<Guid, List<ResourceTrackPoint>>()
                : await this.ReadMissionTracksAsync(missionId, range, markers);

            // A marker with no map position reports 0 for the missing latitude or longitude.
            // History is looked up by MissionResourceId, the key the tracks are grouped on, not by
            // ResourceId.
            return markers.Select(marker => new ResourceMarkerHistoryDto
            {
                ResourceId = marker.ResourceId,
                MissionResourceId = marker.MissionResourceId,
                CurrentLat = marker.MapLatitude ?? 0,
                CurrentLon = marker.MapLongitude ?? 0,
                History = BuildHistory(tracks, marker.MissionResourceId, options),
            }).ToList();
        }

        /// <summary>
        /// Streams every track point for the current site and range and keeps only those whose
        /// MissionResourceId belongs to one of the markers. Kept points are grouped per mission
        /// resource in the order the reader yields them.
        /// </summary>
        private async Task<Dictionary<Guid, List<ResourceTrackPoint>>> ReadMissionTracksAsync(
            Guid missionId,
            ResourceTrackQueryRange range,
            IReadOnlyCollection<GetResourceMarkerContract> markers)
        {
            // A hash set makes the membership test done for every streamed point run in average
            // constant time, however many markers there are.
            HashSet<Guid> wantedMissionResources = markers.Select(marker => marker.MissionResourceId).ToHashSet();
            Dictionary<Guid, List<ResourceTrackPoint>> tracks = new Dictionary<Guid, List<ResourceTrackPoint>>();

            // The site comes from the user's session and must be known before the query can be
            // built.
            Guid siteId = await this.userSessionManager.GetCurrentSiteIdAuthorized();

            // The query is built from only the site and the time bounds, so filtering by mission
            // resource happens in the loop below.
            DataLakeQuery query = new DataLakeQuery(siteId, range.FromUtc, range.ToUtc);
            int readCount = 0;

            // Discarded points are recorded as distinct mission/mission-resource pairs, so the log
            // counts combinations, not points. Example: points for wanted A, unwanted C, A, C from
            // mission m give readCount 4, one track for A with two points, and one discarded entry
            // m/C.
            HashSet<string> discarded = new HashSet<string>();
            await foreach (ResourceTrackPoint point in this.resourceTrackReader.ReadAsync(query))
            {
                readCount++;
                if (!wantedMissionResources.Contains(point.MissionResourceId))
                {
                    discarded.Add($"{point.MissionId}/{point.MissionResourceId}");
                    continue;
                }

                List<ResourceTrackPoint> track;
                // A mission resource's list is created at its first matching point and reused for
                // every later point.
                if (!tracks.TryGetValue(point.MissionResourceId, out track))
                {
                    tracks[point.MissionResourceId] = track = new List<ResourceTrackPoint>();
                }
                track.Add(point);
            }

            // Writes one info line per call with the site, the range in round-trip format, the
            // marker count, points read, tracks matched and discarded combinations.
            this.logger.Info($"Resource track history: site {siteId}, range {range.FromUtc:o} - {range.ToUtc:o}, {markers.Count} marker(s), read {readCount} point(s), matched {tracks.Count} track(s), "
                + $"discarded {discarded.Count} mission/mission resource combination(s).");
            return tracks;
        }

        /// <summary>
        /// Returns an empty list for a mission resource with no points in range. Otherwise the
        /// points pass through ResourceTrackDownsampler.Simplify with the configured tolerance in
        /// meters, and each point kept becomes a latitude, longitude and UTC timestamp entry.
        /// </summary>
        private static List<ResourceHistoryEntryDto> BuildHistory(
            Dictionary<Guid, List<ResourceTrackPoint>> tracks,
            Guid missionResourceId,
            ResourceTrackingOptions options)
        {
            if (!tracks.TryGetValue(missionResourceId, out List<ResourceTrackPoint> points))
            {
                return new List<ResourceHistoryEntryDto>();
            }

            // Simplify receives the points in reader order, exactly as collected by
            // ReadMissionTracksAsync.
            IReadOnlyList<ResourceTrackPoint> simplified = ResourceTrackDownsampler.Simplify(points, options.DownsampleToleranceInMeters);

            return simplified.Select(point => new ResourceHistoryEntryDto
            {
                Lat = point.Latitude,
                Lon = point.Longitude,
                Timestamp = point.TimestampUtc,
            }).ToList();
        }

        /// <summary>
        /// Every dependency field is hidden from debugger variable views by DebuggerBrowsable Never
        /// and is set once in the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IUserMapPermissionsService userMapPermissionsService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IMapWriteAccessManager mapWriteAccessManager;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IMapStreamAccessManager mapStreamAccessManager;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IMapSubservice mapSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IVictimMarkerSubservice victimMarkerSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IMissionMarkerSubservice missionMarkerSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IOrganogramAreaMarkerSubservice organogramAreaMarkerSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IMapMarkerSubservice mapMarkerSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IMissionResourceMarkerSubservice missionResourceMarkerSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IDamageMarkerSubservice damageMarkerSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IMessageMarkerSubservice messageMarkerSubservice;

        /// <summary>
        /// Its context tells the message marker methods whether a synchronization event is being
        /// handled, which decides whether their permission check runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;

        /// <summary>
        /// Source of the shared data context scopes opened around the create, update and delete
        /// methods.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        /// <summary>
        /// Publishes the create, update and delete events for organogram area, map, resource and
        /// damage markers after each store write.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IMapObjectSynchronizationSubservice mapObjectSynchronizationSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ILandmarkObjectMarkerSubservice landmarkObjectMarkerSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ILicenseManager licenseManager;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IResourceSSRDataService resourceSsrDataService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISSRPersonFoundMarkerSubservice ssrPersonFoundMarkerSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IResourceTelemetryDataService resourceTelemetryDataService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IGetResourceMarkerContractCreator getResourceMarkerContractCreator;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IVictimTelemetryDataService victimTelemetryDataService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IVictimTelemetryContractCreator victimTelemetryContractCreator;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IResourcePermissionService resourcePermissionService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IDepartmentMarkerSubservice departmentMarkerSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IMissionService missionService;

        /// <summary>
        /// Asynchronous stream of resource track points, queried by site and time range.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IDataLakeReader<ResourceTrackPoint> resourceTrackReader;

        /// <summary>
        /// Options monitor read for the maximum query range in days and the downsampling tolerance
        /// in meters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IOptionsMonitor<ResourceTrackingOptions> resourceTrackingOptions;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IUserSessionManager userSessionManager;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ILogger logger;
        /// <summary>
        /// Stores each injected dependency without checks. No dependency is called during
        /// construction.
        /// </summary>
        public MapObjectService(IUserMapPermissionsService userMapPermissionsService, IMapWriteAccessManager mapWriteAccessManager, IMapStreamAccessManager mapStreamAccessManager, IMapSubservice mapSubservice, IVictimMarkerSubservice victimMarkerSubservice, IMissionMarkerSubservice missionMarkerSubservice, IOrganogramAreaMarkerSubservice organogramAreaMarkerSubservice, IMapMarkerSubservice mapMarkerSubservice, IMissionResourceMarkerSubservice missionResourceMarkerSubservice, IDamageMarkerSubservice damageMarkerSubservice, IMessageMarkerSubservice messageMarkerSubservice, IMessageSynchronizationContextProvider messageSynchronizationContextProvider, IMessageSynchronizationSubservice messageSynchronizationSubservice, IDataContextProvider<DataEntitiesContext> dataContextProvider, IMapObjectSynchronizationSubservice mapObjectSynchronizationSubservice, ILandmarkObjectMarkerSubservice landmarkObjectMarkerSubservice, ILicenseManager licenseManager, IResourceSSRDataService resourceSsrDataService, ISSRPersonFoundMarkerSubservice ssrPersonFoundMarkerSubservice, IResourceTelemetryDataService resourceTelemetryDataService, IGetResourceMarkerContractCreator getResourceMarkerContractCreator, IVictimTelemetryDataService victimTelemetryDataService, IVictimTelemetryContractCreator victimTelemetryContractCreator, IResourcePermissionService resourcePermissionService, IDepartmentMarkerSubservice departmentMarkerSubservice, IMissionService missionService, IDataLakeReader<ResourceTrackPoint> resourceTrackReader, IOptionsMonitor<ResourceTrackingOptions> resourceTrackingOptions, IUserSessionManager userSessionManager, ILogger logger)
        {
            this.userMapPermissionsService = userMapPermissionsService;
            this.mapWriteAccessManager = mapWriteAccessManager;
            this.mapStreamAccessManager = mapStreamAccessManager;
            this.mapSubservice = mapSubservice;
            this.victimMarkerSubservice = victimMarkerSubservice;
            this.missionMarkerSubservice = missionMarkerSubservice;
            this.organogramAreaMarkerSubservice = organogramAreaMarkerSubservice;
            this.mapMarkerSubservice = mapMarkerSubservice;
            this.missionResourceMarkerSubservice = missionResourceMarkerSubservice;
            this.damageMarkerSubservice = damageMarkerSubservice;
            this.messageMarkerSubservice = messageMarkerSubservice;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageSynchronizationSubservice = messageSynchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
            this.mapObjectSynchronizationSubservice = mapObjectSynchronizationSubservice;
            this.landmarkObjectMarkerSubservice = landmarkObjectMarkerSubservice;
            this.licenseManager = licenseManager;
            this.resourceSsrDataService = resourceSsrDataService;
            this.ssrPersonFoundMarkerSubservice = ssrPersonFoundMarkerSubservice;
            this.resourceTelemetryDataService = resourceTelemetryDataService;
            this.getResourceMarkerContractCreator = getResourceMarkerContractCreator;
            this.victimTelemetryDataService = victimTelemetryDataService;
            this.victimTelemetryContractCreator = victimTelemetryContractCreator;
            this.resourcePermissionService = resourcePermissionService;
            this.departmentMarkerSubservice = departmentMarkerSubservice;
            this.missionService = missionService;
            this.resourceTrackReader = resourceTrackReader;
            this.resourceTrackingOptions = resourceTrackingOptions;
            this.userSessionManager = userSessionManager;
            this.logger = logger;
        }
    }
}
