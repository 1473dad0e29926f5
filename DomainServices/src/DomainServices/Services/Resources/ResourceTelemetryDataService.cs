/*
 * Stores, reads and exports telemetry rows for resources, builds map marker DTOs, and keeps the
 * links between aware mappings and resources. Adds and edits go through the synchronization
 * subservice inside a data context scope, and deletes publish a delete event through the same
 * subservice. The marker builders run one database projection and then map the rows to DTOs in
 * memory. In that projection, telemetry values are joined to each resource by matching its
 * TelemetryId string. The aware-mapping methods change only a mapping's ResourceId, so mapping
 * rows are never created or removed here.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Dto.Resources;
using DomainServices.Dto.Resources.Streams;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using System;
using DomainServices.Contracts.Administration.Resources;
using Common.Enums.EntityEnums;
using System.Threading.Tasks;
using System.Collections.Generic;
using Common;
using System.Linq;
using DomainModel;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Synchronization.Common;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Resources
{
    public partial class ResourceTelemetryDataService : IResourceTelemetryDataService
    {
        /// <summary>
        /// Telemetry rows, looked up by their TelemetryId string rather than their key; the marker
        /// projections also query this repository for each resource.
        /// </summary>
        private readonly IRepository<ResourceTelemetryData> resourceTelemetryDataRepository;
        private readonly IRepository<MissionResourceStaticMapPosition> missionResourceStaticMapPositionRepository;
        private readonly IRepository<MissionResource> missionResourceRepository;
        /// <summary>
        /// Supplies the data context scopes that the write methods wrap around their work.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        /// <summary>
        /// Performs the synchronized add and update and publishes delete events, so those writes do
        /// not go through the repository here.
        /// </summary>
        private readonly IResourceTelemetryDataSynchronizationSubservice synchronizationSubservice;
        /// <summary>
        /// Each aware mapping carries a name and a TelemetryId and may point at one resource
        /// through a nullable ResourceId.
        /// </summary>
        private readonly IRepository<AwareMapping> awareMappingsRepository;

        /// <summary>
        /// Only stores the dependencies; nothing is checked for null, so a missing dependency shows
        /// up at its first use.
        /// </summary>
        public ResourceTelemetryDataService(
            IRepository<ResourceTelemetryData> resourceTelemetryDataRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IResourceTelemetryDataSynchronizationSubservice synchronizationSubservice,
            IRepository<MissionResourceStaticMapPosition> missionResourceStaticMapPositionRepository,
            IRepository<MissionResource> missionResourceRepository,
            IRepository<AwareMapping> awareMappingsRepository)
        {
            this.resourceTelemetryDataRepository = resourceTelemetryDataRepository;
            this.dataContextProvider = dataContextProvider;
            this.synchronizationSubservice = synchronizationSubservice;
            this.missionResourceStaticMapPositionRepository = missionResourceStaticMapPositionRepository;
            this.missionResourceRepository = missionResourceRepository;
            this.awareMappingsRepository = awareMappingsRepository;
        }

        /// <summary>
        /// The caller's creation params may be null; they are wrapped with the flag true and passed
        /// on, and the id of the entity the subservice returns becomes the result.
        /// </summary>
        public async Task<AddOperationResultContract> Add(ResourceTelemetryDataContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            // The scope is disposed when the method leaves, including when the subservice throws.
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                var entity = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
                return new AddOperationResultContract(entity.Id);
            }
        }

        /// <summary>
        /// Returns success with an empty message whenever Update completes; any failure reaches the
        /// caller only as an exception.
        /// </summary>
        public async Task<OperationResultContract> Edit(ResourceTelemetryDataContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));
                return new OperationResultContract(true, string.Empty);
            }
        }

        /// <summary>
        /// Loads the rows whose Id is in the list and deletes them; ids with no row are skipped
        /// without error. No data context scope is opened here.
        /// </summary>
        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
        {
            // ToList fixes the loaded rows before deletion, so the Any and First checks below see
            // what was actually deleted.
            var entities = resourceTelemetryDataRepository.GetMany(e => deleteContract.Ids.Contains(e.Id)).ToList();
            await resourceTelemetryDataRepository.DeleteRangeAsync(entities);

            // The event goes out only when at least one row was found. It carries the whole
            // requested id list, the given date or the current UTC time, and the SiteId of the
            // first loaded row. For example, ids [a, b] with only b stored deletes b, and the
            // event lists [a, b] with b's SiteId. An empty list publishes nothing and still
            // reports success.
            if (entities.Any())
            {
                await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, entities.First().SiteId);
            }
            return new OperationResultContract(true, string.Empty);
        }

        /// <summary>
        /// A null or empty id returns null without a query, as does an id with no row. Otherwise
        /// the first matching row is mapped.
        /// </summary>
        public async Task<ResourceTelemetryDataContract> GetResourceTelemetryData(string telemetryId)
        {
            if (!string.IsNullOrEmpty(telemetryId))
            {
                var resourceTelemetryData = await resourceTelemetryDataRepository.GetFirstOrDefaultAsync(s => s.TelemetryId == telemetryId);
                if (resourceTelemetryData == null)
                    return null;

                // Only these fields are copied, and TelemetryId echoes the argument; every other
                // contract property keeps its default.
                var resourceTelemetryDataContract = new ResourceTelemetryDataContract
                {
                    TelemetryId = telemetryId,
                    TelemetryDataJson = resourceTelemetryData.TelemetryDataJson,
                    AlarmState = resourceTelemetryData.AlarmState,
                    Pitch = resourceTelemetryData.Pitch,
                    Roll = resourceTelemetryData.Roll,
                    Yaw = resourceTelemetryData.Yaw,
                    VitalDataStatus = resourceTelemetryData.VitalDataStatus
                };

                return resourceTelemetryDataContract;
            }

            return null;
        }

        /// <summary>
        /// Builds one marker per mission resource in two stages. The anonymous Select is translated
        /// into a single query in which each telemetry value is its own subquery, taking the first
        /// row whose TelemetryId matches the resource's. Each static position value takes the first
        /// position for the given mapId. After AsEnumerable, the DTO mapping runs in memory. Each
        /// Actual count falls back to its Nominal count, so an actual of null with a nominal of 8
        /// gives 8. IsNominalStaff is true only when all four actual counts are null.
        /// </summary>
        public async Task<List<ResourceMarkerDto>> GetResourceMarkerDtos(IQueryable<MissionResource> missionResources, Guid? mapId, bool isMapSupportingGeolocation)
        {
            // The casts to double? make a resource with no position for this map read as null
            // rather than a numeric default. HasAnyStreamUrl is true when any URL entry has a
            // non-blank Url or a stream name that does not start with the literal prefix.
            // IsStreamStarted is false when there is no SSR data. Readonly compares MissionEndDate
            // with UtcNow, so a null end date gives false. When the map supports geolocation,
            // position, address, links, rotation, visibility and target come from the mission
            // resource. Otherwise they come from the static position and both targets are null.
            // Position date and source always come from the mission resource.
            var resources = missionResources.Select(x => new
            {
                MissionResourceId = x.Id,
                ResourceId = x.ResourceId,
                SymbolId = x.Symbol.Id,
                Name = x.Resource.Name,
                RadioCall = x.Resource.RadioCall,
                FMSStatusEnum = x.Resource.FMSStatusEnum,
                ActualResourceLeaderCount = x.ActualResourceLeaderCount,
                NominalResourceLeaderCount = x.Resource.NominalResourceLeaderCount,
                ActualGroupLeaderCount = x.ActualGroupLeaderCount,
                NominalGroupLeaderCount = x.Resource.NominalGroupLeaderCount,
                ActualStaffCount = x.ActualStaffCount,
                NominalStaffCount = x.Resource.NominalStaffCount,
                ActualScbaCount = x.ActualScbaCount,
                NominalScbaCount = x.Resource.NominalScbaCount,
                OrganogramAreaId = x.OrganogramAreaId,
                IsStreamSSR = x.Resource.IsSSR,
                IsStreamStarted = x.MissionResourceSSRData != null && x.MissionResourceSSRData.IsSearchStarted,
                HasAnyStreamUrl = x.Resource.StreamInformation.Urls.Any(u => !String.IsNullOrWhiteSpace(u.Url) || !u.VideoStreamUrl.Name.StartsWith("MACS")),
                SymbolLabel = x.SymbolLabel,
                SymbolBrush = x.SymbolBrush,
                TelemetryId = x.Resource.TelemetryId,
                ResourceMissionStatus = x.ResourceMissionStatusEnum,
                MissionEndDate = x.Mission.EndDate,
                ResourceType = x.Resource.ResourceType.Type,
                TelemetryDataAlarmState = resourceTelemetryDataRepository.GetAll().Where(t => t.TelemetryId == x.Resource.TelemetryId).Select(t => t.AlarmState).FirstOrDefault(),
                TelemetryDataJson = resourceTelemetryDataRepository.GetAll().Where(t => t.TelemetryId == x.Resource.TelemetryId).Select(t => t.TelemetryDataJson).FirstOrDefault(),
                TelemetryDataPitch = resourceTelemetryDataRepository.GetAll().Where(t => t.TelemetryId == x.Resource.TelemetryId).Select(t => t.Pitch).FirstOrDefault(),
                TelemetryDataYaw = resourceTelemetryDataRepository.GetAll().Where(t => t.TelemetryId == x.Resource.TelemetryId).Select(t => t.Yaw).FirstOrDefault(),
                TelemetryDataRoll = resourceTelemetryDataRepository.GetAll().Where(t => t.TelemetryId == x.Resource.TelemetryId).Select(t => t.Roll).FirstOrDefault(),
                StaticMapPositionsMapLongitude = x.MissionResourceStaticMapMarkerPositions.Where(p => p.MapId == mapId).Select(p => (double?)p.MapLongitude).FirstOrDefault(),
                StaticMapPositionsMapLatitude = x.MissionResourceStaticMapMarkerPositions.Where(p => p.MapId == mapId).Select(p => (double?)p.MapLatitude).FirstOrDefault(),
                StaticMapPositionsMapAddress = x.MissionResourceStaticMapMarkerPositions.Where(p => p.MapId == mapId).Select(p => p.MapAddress).FirstOrDefault(),
                StaticMapPositionsMapLinks = x.MissionResourceStaticMapMarkerPositions.Where(p => p.MapId == mapId).Select(p => p.MapLinks).FirstOrDefault(),
                StaticMapPositionsMarkerRotationAngle = x.MissionResourceStaticMapMarkerPositions.Where(p => p.MapId == mapId).Select(p => p.MarkerRotationAngle).FirstOrDefault(),
                StaticMapPositionsIsVisibleOnMap = x.MissionResourceStaticMapMarkerPositions.Where(p => p.MapId == mapId).Select(p => p.IsVisibleOnMap).FirstOrDefault(),
                MissionResourceMapLongitude = x.MapLongitude,
                MissionResourceMapLatitude = x.MapLatitude,
                MissionResourceMapAddress = x.MapAddress,
                MissionResourceMapLinks = x.MapLinks,
                MissionResourceMarkerRotationAngle = x.MarkerRotationAngle,
                MissionResourceIsVisibleOnMap = x.IsVisibleOnMap,
                MissionResourceMapPositionDate = x.MapPositionDate,
                MissionResourceMapPositionSource = x.MapPositionSource,
                MissionResourceTargetMapLongitude = x.TargetMapLongitude,
                MissionResourceTargetMapLatitude = x.TargetMapLatitude,
                ServiceType = x.Resource.ServiceType,
                Station = x.OrganogramArea.Name,
                DateModified = x.Resource.DateModified,
            })
            .AsEnumerable()
            .Select(x => new ResourceMarkerDto()
            {
                ResourceId = x.ResourceId,
                MissionResourceId = x.MissionResourceId,
                SymbolId = x.SymbolId,
                Name = x.Name,
                RadioCall = x.RadioCall,
                TelemetryId = x.TelemetryId,
                FMSStatusEnum = x.FMSStatusEnum,
                ActualResourceLeaderCount = x.ActualResourceLeaderCount ?? x.NominalResourceLeaderCount,
                ActualGroupLeaderCount = x.ActualGroupLeaderCount ?? x.NominalGroupLeaderCount,
                ActualStaffCount = x.ActualStaffCount ?? x.NominalStaffCount,
                ActualScbaCount = x.ActualScbaCount ?? x.NominalScbaCount,
                SymbolLabel = x.SymbolLabel,
                SymbolBrush = x.SymbolBrush,
                StreamBasicInformation = new ResourceStreamBasicDto
                {
                    IsSSR = x.IsStreamSSR,
                    IsStarted = x.IsStreamStarted,
                    HasAnyStreamUrl = x.HasAnyStreamUrl
                },
                OrganogramAreaId = x.OrganogramAreaId,
                ResourceMissionStatus = x.ResourceMissionStatus,
                Readonly = x.MissionEndDate < DateTime.UtcNow,
                ResourceType = x.ResourceType,
                HasAlarmState = x.TelemetryDataAlarmState,
                TelemetryDataJson = x.TelemetryDataJson,
                Roll = x.TelemetryDataRoll,
                Pitch = x.TelemetryDataPitch,
                Yaw = x.TelemetryDataYaw,
                MapLongitude = isMapSupportingGeolocation ? x.MissionResourceMapLongitude : x.StaticMapPositionsMapLongitude,
                MapLatitude = isMapSupportingGeolocation ? x.MissionResourceMapLatitude : x.StaticMapPositionsMapLatitude,
                MapPositionDate = x.MissionResourceMapPositionDate,
                MapPositionSource = x.MissionResourceMapPositionSource,
                MapAddress = isMapSupportingGeolocation ? x.MissionResourceMapAddress : x.StaticMapPositionsMapAddress,
                TargetMapLongitude = isMapSupportingGeolocation ? x.MissionResourceTargetMapLongitude : null,
                TargetMapLatitude = isMapSupportingGeolocation ? x.MissionResourceTargetMapLatitude : null,
                Links = isMapSupportingGeolocation ? x.MissionResourceMapLinks : x.StaticMapPositionsMapLinks,
                MarkerRotationAngle = isMapSupportingGeolocation ? x.MissionResourceMarkerRotationAngle : x.StaticMapPositionsMarkerRotationAngle,
                IsVisibleOnMap = isMapSupportingGeolocation ? x.MissionResourceIsVisibleOnMap : x.StaticMapPositionsIsVisibleOnMap,
                ServiceType = x.ServiceType,
                IsNominalStaff = x.ActualResourceLeaderCount == null
                                && x.ActualGroupLeaderCount == null
                                && x.ActualStaffCount == null
                                && x.ActualScbaCount == null,
                Station = x.Station,
                Date = x.DateModified,
            }).ToList();

            // The list is already built by ToList, so the query ran synchronously, and
            // Task.FromResult only wraps the result.
            return await Task.FromResult(resources);
        }

        /// <summary>
        /// Builds markers for resources outside any mission, using the same mapping shape as the
        /// mission overload. There is no symbol, station, map position or mission status, IsStarted
        /// and Readonly are always false, and IsNominalStaff is not set.
        /// </summary>
        public async Task<List<ResourceMarkerDto>> GetResourceMarkerDtos(IQueryable<Resource> resources)
        {
            // The actual counts are typed null so that the shared fallback always picks the
            // nominal counts. Telemetry values use the same first-match subqueries on TelemetryId
            // as the mission overload.
            var resourceAllBasicInformationDtos = resources.Include(x => x.ResourceType)
                                                           .Select(r => new
                                                           {
                                                               ResourceId = r.Id,
                                                               RadioCall = r.RadioCall,
                                                               ActualResourceLeaderCount = (int?)null,
                                                               NominalResourceLeaderCount = r.NominalResourceLeaderCount,
                                                               ActualGroupLeaderCount = (int?)null,
                                                               NominalGroupLeaderCount = r.NominalGroupLeaderCount,
                                                               ActualStaffCount = (int?)null,
                                                               NominalStaffCount = r.NominalStaffCount,
                                                               ActualScbaCount = (int?)null,
                                                               NominalScbaCount = r.NominalScbaCount,
                                                               FMSStatusEnum = r.FMSStatusEnum,
                                                               TelemetryId = r.TelemetryId,
                                                               IsStreamSSR = r.IsSSR,
                                                               IsStreamStarted = false,
                                                               HasAnyStreamUrl = r.StreamInformation.Urls.Any(u => !String.IsNullOrWhiteSpace(u.Url) || !u.VideoStreamUrl.Name.StartsWith("MACS")),
                                                               Name = r.Name,
                                                               Readonly = false,
                                                               ResourceType = r.ResourceType.Type,
                                                               ServiceType = r.ServiceType,
                                                               TelemetryDataAlarmState = resourceTelemetryDataRepository.GetAll().Where(t => t.TelemetryId == r.TelemetryId).Select(t => t.AlarmState).FirstOrDefault(),
                                                               TelemetryDataJson = resourceTelemetryDataRepository.GetAll().Where(t => t.TelemetryId == r.TelemetryId).Select(t => t.TelemetryDataJson).FirstOrDefault(),
                                                               TelemetryDataPitch = resourceTelemetryDataRepository.GetAll().Where(t => t.TelemetryId == r.TelemetryId).Select(t => t.Pitch).FirstOrDefault(),
                                                               TelemetryDataYaw = resourceTelemetryDataRepository.GetAll().Where(t => t.TelemetryId == r.TelemetryId).Select(t => t.Yaw).FirstOrDefault(),
                                                               TelemetryDataRoll = resourceTelemetryDataRepository.GetAll().Where(t => t.TelemetryId == r.TelemetryId).Select(t => t.Roll).FirstOrDefault(),
                                                           })
                                                           .AsEnumerable()
                                                           .Select(x => new ResourceMarkerDto()
                                                           {
                                                               ResourceId = x.ResourceId,
                                                               ActualResourceLeaderCount = x.ActualResourceLeaderCount ?? x.NominalResourceLeaderCount,
                                                               ActualGroupLeaderCount = x.ActualGroupLeaderCount ?? x.NominalGroupLeaderCount,
                                                               ActualStaffCount = x.ActualStaffCount ?? x.NominalStaffCount,
                                                               ActualScbaCount = x.ActualScbaCount ?? x.NominalScbaCount,
                                                               RadioCall = x.RadioCall,
                                                               FMSStatusEnum = x.FMSStatusEnum,
                                                               TelemetryId = x.TelemetryId,
                                                               StreamBasicInformation = new ResourceStreamBasicDto
                                                               {
                                                                   IsSSR = x.IsStreamSSR,
                                                                   IsStarted = x.IsStreamStarted,
                                                                   HasAnyStreamUrl = x.HasAnyStreamUrl
                                                               },
                                                               Name = x.Name,
                                                               Readonly = x.Readonly,
                                                               ResourceType = x.ResourceType,
                                                               ServiceType = x.ServiceType,
                                                               HasAlarmState = x.TelemetryDataAlarmState,
                                                               TelemetryDataJson = x.TelemetryDataJson,
                                                               Roll = x.TelemetryDataRoll,
                                                               Pitch = x.TelemetryDataPitch,
                                                               Yaw = x.TelemetryDataYaw,

                                                           }).ToList();

            // As in the mission overload, the query has already run through ToList and the result
            // is only wrapped.
            return await Task.FromResult(resourceAllBasicInformationDtos);
        }

        public async Task<List<GetResourceDto>> GetResourceDtos(IQueryable<MissionResource> missionResources)
        {
            // The same projection stands, written against the mission resource, in GetResourcesTelemetryData.
            return await GetResourcesTelemetryData(missionResources);
        }

        /// <summary>
        /// Reads every mapping without change tracking and sorts by Name. ResourceName is null for
        /// a mapping that has no resource assigned.
        /// </summary>
        public async Task<List<AwareMappingContract>> GetAwareMappings()
        {
            return await awareMappingsRepository
                .GetAll()
                .AsNoTracking()
                .Include(x => x.Resource)
                .Select(x => new AwareMappingContract
                {
                    Id = x.Id,
                    Name = x.Name,
                    ResourceId = x.ResourceId,
                    TelemetryId = x.TelemetryId,
                    ResourceName = x.Resource != null ? x.Resource.Name : null,
                })
                .OrderBy(x => x.Name)
                .ToListAsync();
        }

        /// <summary>
        /// Unassigns a resource from its mapping by nulling ResourceId; the mapping row itself
        /// stays.
        /// </summary>
        public async Task ClearAwareResourceAssign(Guid resourceId)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // Guid.Empty is treated as no resource, and nothing is queried.
                if (resourceId != Guid.Empty)
                {
                    // Only the first mapping that points at this resource is cleared.
                    var existingMapping = awareMappingsRepository.GetFirstOrDefault(x => x.ResourceId == resourceId);

                    if (existingMapping != null)
                    {
                        existingMapping.ResourceId = null;

                        await awareMappingsRepository.UpdateAsync(existingMapping);
                    }
                }
            }
        }

        /// <summary>
        /// With a mapping id, the resource is first detached from its current mapping and then
        /// attached to the chosen one. For example, with resource R on mapping A and a request for
        /// B, A's ResourceId becomes null and B's becomes R. If B does not exist, R ends with no
        /// mapping. Any resource B previously held is overwritten. A null mapping id only detaches
        /// R.
        /// </summary>
        public async Task UpdateAwareMappingForResource(Guid resourceId, Guid? mappingId)
        {
            // ClearAwareResourceAssign opens its own scope, which is nested inside this one.
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                if (mappingId != null)
                {
                    // Clearing first keeps R from ending up on both its old mapping and the new
                    // one.
                    await ClearAwareResourceAssign(resourceId);

                    // A mapping id with no row leaves the resource detached and raises no error.
                    var existingMapping = awareMappingsRepository.GetFirstOrDefault(x => x.Id == mappingId.Value);

                    if (existingMapping != null)
                    {
                        existingMapping.ResourceId = resourceId;

                        await awareMappingsRepository.UpdateAsync(existingMapping);
                    }
                }
                else
                {                    
                    // Same as ClearAwareResourceAssign except there is no Guid.Empty check, so the
                    // lookup runs for any id.
                    var existingMapping = awareMappingsRepository.GetFirstOrDefault(x => x.ResourceId == resourceId);

                    if (existingMapping != null)
                    {
                        existingMapping.ResourceId = null;

                        await awareMappingsRepository.UpdateAsync(existingMapping);
                    }
                }


            }
        }

        /// <summary>
        /// Maps each selected row to a contract through its entity constructor and returns them as
        /// a list.
        /// </summary>
        public async Task<IList<ResourceTelemetryDataContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            var query = resourceTelemetryDataRepository.GetAll();
            // A null or empty id list exports every row.
            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            // The constructor call is the final projection of the query, so the contracts are
            // built after the rows are read.
            return await query
                .Select(s => new ResourceTelemetryDataContract(s))
                .ToListAsync();
        }
    }
}
