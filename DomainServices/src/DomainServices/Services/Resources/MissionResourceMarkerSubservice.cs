/*
 * Reads and writes map markers for resources assigned to missions, on two kinds of map. On
 * geolocated maps, the position is stored on the mission resource and its resource. On static
 * maps, per-map positions are handled by a separate static-marker subservice. Public entry points
 * first ask the map session manager whether a map supports geolocation, then take the matching
 * path; when that check gives no answer, they return an empty list or update nothing. Queries
 * combine expression predicates, run them through the telemetry data service inside a shared data
 * context scope, and clear stream or telemetry fields the caller lacks rights for. Geolocated
 * writes end in the base marker subservice, whose protected hooks are overridden here to copy
 * properties, stamp dates, fill history rows and build notifications.
 */
using System.Linq.Expressions;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainModel.Security;
using DomainServices.Security.Sessions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Contracts.Mission.Resources.Streams;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Symbols;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Notifications;
using DomainServices.Security;
using DomainServices.Settings.AppSettings;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using JsonSubTypes;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Services.CommonServices;

using Notifications.Grpc;
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Security;

using TelemetryData = DomainServices.Contracts.Mission.Resources.ResourceTelemetryDataContract;
using static Common.Roles.RoleRights;
using DomainServices.Settings.Core.Interfaces;

// ReSharper disable once CheckNamespace
namespace DomainServices.Services.Resources
{
    // ReSharper disable once UnusedType.Global
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class MissionResourceMarkerSubservice : BaseMarkerSubservice<MissionResource,MissionResourceMarkerHistory,UpdateResourceMarkerDto>, IMissionResourceMarkerSubservice
    {
        private readonly IRepository<MissionResource> missionResourceRepository;
        private readonly IRepository<Resource> resourceRepository;
        /// <summary>
        /// The mediator is kept here as well as passed to the base, because geolocated position
        /// changes publish a MissionResourceNotification directly from this class.
        /// </summary>
        private readonly IMediator mediator;

        readonly ISecurityContextProvider securityContextProvider;
        readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        readonly IResourceTelemetryDataService resourceTelemetryDataService;
        readonly IResourceTelemetryContractCreator resourceTelemetryContractCreator;
        readonly IMapSessionManager mapSessionManager;       
        /// <summary>
        /// Handles positions on maps without geolocation; every static-map update and delete is
        /// delegated to it.
        /// </summary>
        readonly IMissionResourceStaticMapMarkerSubservice missionResourceStaticMapMarkerSubservice;
        private readonly ISelectableSymbolService selectableSymbolService;
        private readonly IUserSessionManager userSessionManager;
        private readonly IUsersDepartmentsSubservice usersDepartmentsSubservice;
        private readonly IResourcePermissionService resourcePermissionService;
        private readonly ISiteSettingsProvider siteSettingsProvider;
        /// <summary>
        /// Receives one track point for each geolocated position change that carries both
        /// coordinates.
        /// </summary>
        private readonly IResourceTrackRecorder resourceTrackRecorder;

        /// <summary>
        /// The history repository, the mission-resource repository, the mediator and the history
        /// service go to the base marker subservice; the other dependencies this class uses are
        /// stored in fields.
        /// </summary>
        public MissionResourceMarkerSubservice(IRepository<MissionResourceMarkerHistory> resourceMarkerHistoryRepository
            , IRepository<MissionResource> missionResourceRepository
            , IRepository<Resource> resourceRepository
            ,IMediator mediator
            , IGetCurrentUserSessionSettingsProvider getCurrentUserSessionSettingsProvider
            , IRepository<ResourceTelemetryData> resourceTelemetryDataRepository
            , ISecurityContextProvider securityContextProvider
            , IDataContextProvider<DataEntitiesContext> dataContextProvider
            , IResourceTelemetryDataService resourceTelemetryDataService
            , IResourceTelemetryContractCreator resourceTelemetryContractCreator
            , IAppSettingsProvider appSettingsProvider
            , IMapSessionManager mapSessionManager
            , IMissionResourceStaticMapMarkerSubservice missionResourceStaticMapMarkerSubservice
            , IOperationContext operationContext
            , IEntityHistoryService entityHistoryService
            , ISelectableSymbolService selectableSymbolService
            , IUserSessionManager userSessionManager
            , IUsersDepartmentsSubservice usersDepartmentsSubservice
            , IResourcePermissionService resourcePermissionService
            , ISiteSettingsProvider siteSettingsProvider
            , IResourceTrackRecorder resourceTrackRecorder)
            :base(resourceMarkerHistoryRepository, missionResourceRepository, mediator, entityHistoryService)
        {
            this.missionResourceRepository = missionResourceRepository;
            this.resourceRepository= resourceRepository;
            this.mediator = mediator;


            this.securityContextProvider = securityContextProvider;
            this.dataContextProvider = dataContextProvider;
            this.resourceTelemetryDataService = resourceTelemetryDataService;
            this.resourceTelemetryContractCreator = resourceTelemetryContractCreator;
            this.mapSessionManager = mapSessionManager;
            this.missionResourceStaticMapMarkerSubservice = missionResourceStaticMapMarkerSubservice;
            this.selectableSymbolService = selectableSymbolService;
            this.userSessionManager = userSessionManager;
            this.usersDepartmentsSubservice = usersDepartmentsSubservice;
            this.resourcePermissionService = resourcePermissionService;
            this.siteSettingsProvider = siteSettingsProvider;
            this.resourceTrackRecorder = resourceTrackRecorder;
        }
        /// <summary>
        /// Resolves whether the map supports geolocation and forwards to the overload taking that
        /// flag. A null answer from the check returns an empty sequence without querying markers.
        /// </summary>
        public async Task<IEnumerable<ResourceMarkerDto>> GetCurrentMarkersAsync(Guid missionId,Guid mapId)
        {
     
            var isMapSupportingGeolocation = await mapSessionManager.CheckMapGeolocationSupportAsync(missionId, mapId);

            if (!isMapSupportingGeolocation.HasValue)
            {
                return Enumerable.Empty<ResourceMarkerDto>();
            }
            return await GetCurrentMarkersAsync(missionId,mapId,isMapSupportingGeolocation.Value);
        }

        /// <summary>
        /// Same routing as GetCurrentMarkersAsync, but forwards to the separated variant, which
        /// also excludes grouping resources and applies no permission-based clearing.
        /// </summary>
        public async Task<IEnumerable<ResourceMarkerDto>> GetCurrentMarkersSeparatedAsync(Guid missionId, Guid mapId)
        {
     
            var isMapSupportingGeolocation = await mapSessionManager.CheckMapGeolocationSupportAsync(missionId, mapId);

            if (!isMapSupportingGeolocation.HasValue)
            {
                return Enumerable.Empty<ResourceMarkerDto>();
            }
            return await GetCurrentMarkersSeparatedAsync(missionId,mapId,isMapSupportingGeolocation.Value);
        }

        /// <summary>
        /// Builds one predicate step by step: base filters, then mission or department scope, then
        /// map-kind filters. It queries markers and then clears DTO fields the caller may not see.
        /// A null missionId switches from one mission to all missions visible to the logged-in
        /// user.
        /// </summary>
        public async Task<IEnumerable<ResourceMarkerDto>> GetCurrentMarkersAsync(Guid? missionId,Guid? mapId,bool isMapSupportingGeolocation)
        {
            // Base filter: the mission resource is not deleted, its resource is active and not
            // deleted, and it is not a member of a grouping (GroupingMissionResourceId unset).
            var predicate
                = (Expression<Func<MissionResource, bool>>)(mr =>
                    !mr.DeleteDate.HasValue
                    && mr.Resource.IsActive
                    && !mr.Resource.DeleteDate.HasValue
                    & !mr.GroupingMissionResourceId.HasValue);

            // The scope stays open until the method returns, so the deferred marker query and the
            // permission loop both run inside it.
            using var scope = dataContextProvider.CreateSharedDataContextScope();
            if (missionId.HasValue)
            {
                // With a mission given, the only scope rule is membership in that mission; the
                // department and mission-type filters below apply only to the cross-mission case.
                predicate
                    = predicate.And(mr => mr.MissionId == missionId);
            }
            else
            {
                // Collects the login department and every department below it with a depth-first
                // walk over the user's department hierarchy. For example, with login A, children B and C,
                // and D under B, the result is A, B, C, D. Only entries that are present in
                // the user's department hierarchy are returned. The caller must guarantee that
                // DepartmentStationId has a value and must pass an empty stack.
                static async Task<List<LoginDepartmentContract>> GetDepartmentsUnderLoginDepartments(UserSessionContract loginInformation,IUsersDepartmentsSubservice usersDepartmentsSubservice, Stack<Guid> stack)
                {
                    // Loads the same hierarchy the outer code fetches, so that the local function
                    // needs only the session and the subservice.
                    var departmentHierarchyContract = await usersDepartmentsSubservice.GetUserDepartmentsByUserId(loginInformation.UserId);
                    // The walk itself is synchronous and runs on the thread pool. The stack holds
                    // departments whose children have not been visited yet.
                    return await Task.Run(() =>
                    {
                        var loggedinDepartment = new List<Guid>{loginInformation.DepartmentStationId!.Value };
                        stack.Push(loginInformation.DepartmentStationId!.Value);
                        while (stack.Count > 0)
                        {
                            var currentParent = stack.Pop();
                            var list
                                = departmentHierarchyContract
                                    .Where(c => c.ParentId == currentParent).ToList();
                            // A department without children adds nothing, so leaves end their
                            // branch of the walk.
                            if (list.Any())
                            {
                                loggedinDepartment.AddRange(list.Select(c=>c.Id));
                                list.ForEach(c=>stack.Push(c.Id));
                            }
                        }
                        // Maps collected ids back to hierarchy entries. The login department is
                        // returned only if it also appears in the hierarchy.
                        return departmentHierarchyContract.Where(c => loggedinDepartment.Contains(c.Id)).ToList(); ;
                    }
                    );
                }
              
                // The department scope is based on the current user session, not on the security
                // context used by GetResourceMarkersForDepartmentAsync.
                var loginInformation = (await userSessionManager.GetCurrentUserSession());
                var departmentHierarchy
                    = await usersDepartmentsSubservice.GetUserDepartmentsByUserId(loginInformation.UserId); 
                    
                // Department scoping needs both a non-empty hierarchy and a login department.
                // Otherwise, the query falls back to own resources; for example, a user without a
                // login department sees only markers of resources flagged IsOwnResource.
                if (departmentHierarchy.Any() && loginInformation.DepartmentStationId.HasValue)
                {
                    var stack = new Stack<Guid>();
                    var departments = await GetDepartmentsUnderLoginDepartments(loginInformation,usersDepartmentsSubservice, stack);
                    if (departments.Any())
                    {
                        // Keeps mission resources whose mission's main department is in the
                        // collected subtree or equals the login department. A missing main
                        // department is compared as Guid.Empty. The list of ids is built inside
                        // the expression from the captured departments.
                        predicate = predicate.And(r => new List<Guid>(departments.Select(c => c.Id)).Contains(r.Mission.MainDepartmentStationId??Guid.Empty)
                                                       || r.Mission.MainDepartmentStationId == loginInformation.DepartmentStationId); 
                    }
                }
                else
                {
                    predicate
                        = predicate.And(r => r.Resource.IsOwnResource);
                }

                // Across missions, training missions and mission, organogram and simulation
                // templates are left out, so template markers never appear on the live map.
                predicate=predicate.And(r =>   r.Mission.MissionType !=MissionTypeEnum.Training && r.Mission.MissionCategory != MissionCategoryEnum.MissionTemplate && r.Mission.MissionCategory != MissionCategoryEnum.OrganogramTemplate && r.Mission.MissionCategory != MissionCategoryEnum.SimulationTemplate);
            }

            // Geolocated maps keep visible rows that have a mission-resource latitude, or whose
            // resource has both latitude and longitude. Static maps instead need a non-deleted,
            // visible static position on this mapId with both coordinates set.
            predicate = isMapSupportingGeolocation ? predicate.And(x => (x.MapLatitude.HasValue || x.Resource.MapLatitude.HasValue) && (x.MapLatitude.HasValue || x.Resource.MapLongitude.HasValue ) && x.IsVisibleOnMap) : predicate.And(x => x.MissionResourceStaticMapMarkerPositions.Any(x => (x.MapId == mapId  && x.MapLongitude.HasValue && x.MapLatitude.HasValue && x.IsVisibleOnMap && !x.DeleteDate.HasValue)));

            var result = await GetMarkers(predicate, mapId, isMapSupportingGeolocation);
            foreach (var resource in result)
            {
                // Rights are checked per service type for each marker. Without Read, the stream
                // summary is removed; without ViewTelemetry, the telemetry JSON becomes an empty
                // string. The marker itself is still returned.
                if (!await resourcePermissionService.CheckPermission(resource.ServiceType, EResourceManagementRights.Read))
                {
                    resource.StreamBasicInformation = null;
                }
                if (!await resourcePermissionService.CheckPermission(resource.ServiceType, EResourceManagementRights.ViewTelemetry))
                {
                    resource.TelemetryDataJson = string.Empty;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns markers for resources themselves, not mission resources, taken from the security
        /// context's department. The same Read and ViewTelemetry clearing as in
        /// GetCurrentMarkersAsync is applied.
        /// </summary>
        public async Task<IEnumerable<ResourceMarkerDto>> GetResourceMarkersForDepartmentAsync()
        {
            var securityContext = securityContextProvider.Get();
            // When department usage is disabled for the site, the department condition in the
            // predicate is always true, and every active, non-deleted resource is returned.
            var isDepartmentsUsageEnabled = await siteSettingsProvider.GetValueAsync(c => c.IsDepartmentsUsageEnabled);
            Guid? departmentStationId = securityContext.DepartmentStationId;

            using var dataScope = dataContextProvider.CreateSharedDataContextScope();
            Expression<Func<Resource, bool>>? predicate = r => !r.DeleteDate.HasValue && r.IsActive && !r.DeleteDate.HasValue && (r.DepartmentId == departmentStationId || !isDepartmentsUsageEnabled);
            // The query is deferred here and executes inside GetResourceMarkerDtos, while the
            // scope opened above is still active.
            var resources = resourceRepository.GetAll().Where(predicate);  
            var resourceMarkerDto = await resourceTelemetryDataService.GetResourceMarkerDtos(resources);
            foreach (var resource in resourceMarkerDto)
            {
                if (!await resourcePermissionService.CheckPermission(resource.ServiceType, EResourceManagementRights.Read))
                {
                    resource.StreamBasicInformation = null;
                }
                if (!await resourcePermissionService.CheckPermission(resource.ServiceType, EResourceManagementRights.ViewTelemetry))
                {
                    resource.TelemetryDataJson = string.Empty;
                }
            }
            return resourceMarkerDto;
        }

        /// <summary>
        /// Mission-only variant without department logic or permission clearing; it also drops
        /// grouping resources through IsGroupingResource.
        /// </summary>
        public async Task<IEnumerable<ResourceMarkerDto>> GetCurrentMarkersSeparatedAsync(Guid missionId, Guid? mapId,
            bool isMapSupportingGeolocation)
        {
            var predicate
                = (Expression<Func<MissionResource, bool>>)(mr =>
                    mr.MissionId==missionId
                    && !mr.DeleteDate.HasValue
                    && mr.Resource.IsActive
                    && !mr.Resource.DeleteDate.HasValue
                    && !mr.IsGroupingResource
                    & !mr.GroupingMissionResourceId.HasValue);


            
            using var scope = dataContextProvider.CreateSharedDataContextScope();
         
          

            // On geolocated maps, this variant requires the resource's own latitude and longitude
            // plus the mission resource's visibility flag; mission-resource coordinates alone do
            // not qualify. The static-map branch matches the one in GetCurrentMarkersAsync.
            predicate = isMapSupportingGeolocation ? predicate.And(mr => mr.IsVisibleOnMap && mr.Resource.MapLatitude.HasValue && mr.Resource.MapLongitude.HasValue) : predicate.And(x => x.MissionResourceStaticMapMarkerPositions.Any(x => (x.MapId == mapId  && x.MapLongitude.HasValue && x.MapLatitude.HasValue && x.IsVisibleOnMap && !x.DeleteDate.HasValue)));

            return await GetMarkers(predicate, mapId, isMapSupportingGeolocation);
        }

        /// <summary>
        /// Shared by the mission-resource queries. It hands an unexecuted query to the telemetry
        /// data service, so callers must open their data context scope before calling it.
        /// </summary>
        private async Task<IList<ResourceMarkerDto>> GetMarkers(Expression<Func<MissionResource, bool>> predicate, Guid? mapId, bool isMapSupportingGeolocation)
        {
            var missionResources
                = missionResourceRepository
                    .GetAll()
                    .Where(predicate);
            return await resourceTelemetryDataService.GetResourceMarkerDtos(missionResources, mapId, isMapSupportingGeolocation);
            
        }

        /// <summary>
        /// Maps a resource and mission pair to the mission-resource id the base expects. When no
        /// non-deleted mission resource exists, no history entry is written.
        /// </summary>
        public async Task AddMarkerHistoryEntryAsync(Guid resourceId,Guid missionId, bool sendNotification = true)
        {
            var missionResource=await GetMissionResourceAsync(resourceId, missionId);
            if (missionResource!=null)
            {
                await base.AddMarkerHistoryEntryAsync(missionResource.Id,sendNotification);
            }
        }


        /// <summary>
        /// Without a MapId, the map is treated as geolocated. With a MapId, a null answer from the
        /// geolocation check makes the call a no-op.
        /// </summary>
        public async Task UpdateMarkerAsync(UpdateResourceMarkerDto dto,Guid missionId,DateTime? dateModified = default, ResourceDataSourceEnum mapPositionSource = ResourceDataSourceEnum.Manual)
        {
            bool? isMapSupportingGeolocation = true;

            if (dto.MapId.HasValue)
            {
             isMapSupportingGeolocation = await mapSessionManager.CheckMapGeolocationSupportAsync(missionId, dto.MapId.Value);
            }
            
            
            if (isMapSupportingGeolocation.HasValue)
            {
                await UpdateMarkerAsync(dto, missionId,isMapSupportingGeolocation.Value,dateModified,mapPositionSource);
            }
                 
        }
        /// <summary>
        /// Static maps are delegated entirely. On geolocated maps, dto.Id arrives as a resource id
        /// and is resolved to the mission resource. Then a real position change is written and
        /// published here before the base update runs.
        /// </summary>
        public async Task UpdateMarkerAsync(UpdateResourceMarkerDto dto,Guid missionId, bool isMapSupportingGeolocation,DateTime? dateModified = default, ResourceDataSourceEnum mapPositionSource = ResourceDataSourceEnum.Manual)
        {
            if (!isMapSupportingGeolocation)
            {   
                await missionResourceStaticMapMarkerSubservice.UpdateMissionResourceStaticMapMarkerPosition(dto, missionId, dateModified,mapPositionSource);
            }
            else
            {
                var missionResource = await GetMissionResourceAsync(dto.Id, missionId);
                if (missionResource!=null)
                {
                    // The base update works on mission-resource ids, so the dto id is overwritten
                    // before it is passed on.
                    dto.Id = missionResource.Id;

                    // A geolocated update always makes the marker visible, whatever the caller
                    // sent.
                    dto.IsVisibleOnMap = true;
                    // Latitude and longitude are compared through HasSameLocation, and the address
                    // must match exactly; a changed address alone counts as a move.
                    var isSamePosition = HasSameLocation(missionResource.MapLatitude, missionResource.MapLongitude, dto.MapLatitude, dto.MapLongitude)
                                         && missionResource.MapAddress == dto.MapAddress;
                    if (!isSamePosition)
                    {
                        // The same position, source and time go to both the mission resource and
                        // its resource, so both keep one current location. A missing dateModified
                        // becomes the current UTC time.
                        missionResource.SetMapPosition(new GeoLocation(dto.MapLongitude, dto.MapLatitude,
                            dto.MapAddress),mapPositionSource,dateModified??DateTime.UtcNow);
                        missionResource.Resource.SetMapPosition(new GeoLocation(dto.MapLongitude, dto.MapLatitude,
                            dto.MapAddress),mapPositionSource,dateModified??DateTime.UtcNow);
                        // The track point is recorded before the entity is saved and the
                        // PositionChanged notification is published.
                        await RecordTrackPointAsync(missionResource, dto, dateModified ?? DateTime.UtcNow, mapPositionSource);
                        await missionResourceRepository.UpdateAsync(missionResource);
                        await mediator.Publish(new MissionResourceNotification(missionResource,
                            MissionResourceNotificationChangeType.PositionChanged));
                    }
                    // Runs in every geolocated case. The last argument tells the base whether the
                    // position changed; for example, resending identical coordinates and address
                    // passes false.
                    await UpdateMarkerAsync(dto,dateModified,!isSamePosition);
                }
            }
        }

        /// <summary>
        /// Returns a completed task when either coordinate is missing, so cleared positions never
        /// produce track points. Otherwise, it forwards the site, resource, mission-resource and
        /// mission ids with the new point, time and source.
        /// </summary>
        private Task RecordTrackPointAsync(MissionResource missionResource,
            UpdateResourceMarkerDto dto,
            DateTime modified,
            ResourceDataSourceEnum mapPositionSource)
        {
            if (!dto.MapLatitude.HasValue || !dto.MapLongitude.HasValue)
            {
                return Task.CompletedTask;
            }

            return resourceTrackRecorder.RecordAsync(
                missionResource.SiteId,
                missionResource.ResourceId,
                missionResource.Id,
                missionResource.MissionId,
                dto.MapLatitude.Value,
                dto.MapLongitude.Value,
                modified,
                mapPositionSource);
        }


        /// <summary>
        /// Builds an update from the marker's current state and changes only visibility. Address
        /// and coordinates fall back to the resource's values; for example, a null mission-resource
        /// latitude with a resource latitude of 41.0 sends 41.0.
        /// </summary>
        public async Task ChangeMarkerVisibility(MissionResource missionResource, bool isVisible)
        {
            var dto = new UpdateResourceMarkerDto
            {
                Id = missionResource.Id,
                IsVisibleOnMap = isVisible,
                MapAddress = missionResource.MapAddress ?? missionResource.Resource.MapAddress,
                MapLatitude = missionResource.MapLatitude ?? missionResource.Resource.MapLatitude,
                MapLongitude = missionResource.MapLongitude ?? missionResource.Resource.MapLongitude,
                MarkerRotationAngle =missionResource.MarkerRotationAngle,
                Name = missionResource.Name,
                SymbolBrush =missionResource.SymbolBrush,
                SymbolLabel = missionResource.SymbolLabel
               
            };
            // The null second argument selects the base overload taking a modification date and a
            // flag, passing true as a position-changed update does.
            await UpdateMarkerAsync(dto, null, true);
        }

        /// <summary>
        /// Looks up the mission resource by resource and mission. On a static map it removes only
        /// this map's marker; on a geolocated map it clears the geographic position. Nothing
        /// happens if no mission resource is found.
        /// </summary>
        public async Task DeleteMarkerAsync(Guid resourceId, Guid missionId, Guid mapId, bool isMapSupportingGeolocation,
            DateTime? dateDeleted = default)
        {
            var missionResource = await GetMissionResourceAsync(resourceId, missionId);
            if (missionResource != null)
            {
                if (!isMapSupportingGeolocation)
                {
                    await missionResourceStaticMapMarkerSubservice.DeleteMissionResourceStaticMapMarker(missionResource, mapId, dateDeleted);
                }
                else
                {
                    await RemoveGeoLocalizedMarker(missionResource, dateDeleted);
                }
            }    
        }

        /// <summary>
        /// Loads the mission resource by its own id, then removes its markers on every static map
        /// and clears its geographic position.
        /// </summary>
        public async Task DeleteMarkerAsync(Guid missionResourceId, DateTime? dateDeleted = null)
        {
            var missionResource = await GetEntityByIdAsync(missionResourceId);
            await missionResourceStaticMapMarkerSubservice.DeleteAllMissionResourceStaticMapMarkers(missionResource, dateDeleted);
            await RemoveGeoLocalizedMarker(missionResource, dateDeleted);
        }

        /// <summary>
        /// Same two removals as the id-based overload, for an already loaded entity.
        /// </summary>
        public async Task DeleteMarkerAsync(MissionResource missionResource, DateTime? dateDeleted = null)
        {
            await missionResourceStaticMapMarkerSubservice.DeleteAllMissionResourceStaticMapMarkers(missionResource, dateDeleted);
            await RemoveGeoLocalizedMarker(missionResource, dateDeleted);
        }

        /// <summary>
        /// Clears a geolocated marker through the normal update path: coordinates and address are
        /// nulled, rotation is reset to 0, and the marker is hidden. Name, label and brush are
        /// carried over from the entity, because SetCustomProperties writes these three dto fields
        /// back onto it.
        /// </summary>
        private async Task RemoveGeoLocalizedMarker(MissionResource missionResource, DateTime? dateDeleted = default)
        {
            var updateResourceDto = new UpdateResourceMarkerDto
            {
                Id = missionResource.Id,
                Name = missionResource.Name,
                SymbolLabel = missionResource.SymbolLabel,
                SymbolBrush = missionResource.SymbolBrush,
                MapAddress = null,
                MapLatitude = null,
                MapLongitude = null,
                MarkerRotationAngle = 0,
                IsVisibleOnMap = false
            };
            await UpdateMarkerAsync(updateResourceDto, dateDeleted, true);
        }

        /// <summary>
        /// Loads the resource's device collections together with the mission resource.
        /// SingleOrDefaultAsync returns null when no non-deleted row matches and throws when more
        /// than one does.
        /// </summary>
        private async Task<MissionResource?> GetMissionResourceAsync(Guid resourceId, Guid missionId)
        {
            return await  missionResourceRepository.GetAll()
                .Include(o => o.Resource.ResourceDevices)
                .Include(o => o.Resource.SingleMissionResourceDevices)
                .Include(o => o.Resource.GroupingResourceDevices)
                .Where(u => u.ResourceId == resourceId && u.MissionId == missionId && !u.DeleteDate.HasValue)
                .SingleOrDefaultAsync();       
        }
        /// <summary>
        /// Loads the stream URLs, SSR data and mission with the entity, because
        /// CreateMarkerUpdatedNotification and CreateMarkerDeletedNotification read them. It
        /// returns null for deleted or unknown ids.
        /// </summary>
        protected override async Task<MissionResource?> GetEntityByIdAsync(Guid missionResourceId)
        {

            var missionResourceEntity = await missionResourceRepository.GetMany(x =>
                    x.Id== missionResourceId&&!x.DeleteDate.HasValue)
                .Include(x => x.Resource)
                .ThenInclude(x => x.StreamInformation)
                .ThenInclude(x => x.Urls)
                .ThenInclude(x => x.VideoStreamUrl)
                .Include(x => x.MissionResourceSSRData)
                .Include(x => x.Mission)
                .FirstOrDefaultAsync();

          return missionResourceEntity;
        }
        /// <summary>
        /// Writes the same location, without source or date, to the resource and the mission
        /// resource. The target position is stored only when it differs from the current target,
        /// stamped with the current UTC time and an empty address.
        /// </summary>
        protected override void SetMapPosition(UpdateResourceMarkerDto dto, MissionResource entity)
        {
            var location = new GeoLocation(dto.MapLongitude,dto.MapLatitude,dto.MapAddress);
            entity.Resource.SetMapPosition(location);
            entity.SetMapPosition(location);
            var targetLocation = new GeoLocation(dto.TargetMapLongitude, dto.TargetMapLatitude,string.Empty);
            var currentTargetLocation = new GeoLocation(entity.TargetMapLongitude, entity.TargetMapLatitude,string.Empty);
            if (currentTargetLocation.IsPositionDifferent(targetLocation))
	        {
                entity.SetTargetMapPosition(targetLocation, DateTime.UtcNow);
            }     
        }

        /// <summary>
        /// Copies only name, label and brush onto the entity, and returns an empty result contract.
        /// </summary>
        protected override SetMarkerCustomPropertiesResultContract SetCustomProperties(UpdateResourceMarkerDto dto, MissionResource entity)
        {
            entity.Name = dto.Name;
            entity.SymbolLabel = dto.SymbolLabel;
            entity.SymbolBrush = dto.SymbolBrush;
            return new SetMarkerCustomPropertiesResultContract();
        }

        /// <summary>
        /// After the base stamps the mission resource, its resource gets the same DateModified, so
        /// both entities carry one timestamp.
        /// </summary>
        protected override void SetDateModifiedProperties(DateTime? dateModified, MissionResource entity)
        {
            base.SetDateModifiedProperties(dateModified, entity);
            entity.Resource.DateModified = entity.DateModified;
        }


        /// <summary>
        /// Snapshots the mission resource's marker state into a history row. Actual counts fall
        /// back to the resource's nominal counts; for example, a null ActualStaffCount with
        /// NominalStaffCount 6 records 6.
        /// </summary>
        protected override void SetHistoryEntityProperties(MissionResource entity, MissionResourceMarkerHistory historyEntity)
        {
            historyEntity.MissionResourceId = entity.Id;
            historyEntity.Name = entity.Name;
            historyEntity.MapLongitude = entity.MapLongitude;
            historyEntity.MapLatitude = entity.MapLatitude;
            historyEntity.MapAddress = entity.MapAddress;
            historyEntity.IsVisibleOnMap = entity.IsVisibleOnMap;
            historyEntity.MarkerRotationAngle = entity.MarkerRotationAngle;
            historyEntity.ActualResourceLeaderCount = entity.ActualResourceLeaderCount??entity.Resource.NominalResourceLeaderCount;
            historyEntity.ActualGroupLeaderCount = entity.ActualGroupLeaderCount ?? entity.Resource.NominalGroupLeaderCount ;
            historyEntity.ActualStaffCount = entity.ActualStaffCount ?? entity.Resource.NominalStaffCount;
            historyEntity.ActualScbaCount = entity.ActualScbaCount ?? entity.Resource.NominalScbaCount;
            historyEntity.SymbolId = entity.SymbolId;
            historyEntity.SymbolLabel = entity.SymbolLabel;
            historyEntity.SymbolBrush = entity.SymbolBrush;
        }

        /// <summary>
        /// Mission may be absent here, in which case DepartmentStationId is sent as null.
        /// </summary>
        protected override INotification CreateMarkerDeletedNotification(MissionResource entity)
        {
            return new MissionResourceMarkerDeleted
            {
                ResourceId = entity.ResourceId,
                MissionId = entity.MissionId,
                DepartmentStationId = entity.Mission?.MainDepartmentStationId,
                SiteId = entity.SiteId,
                IsGroupingResource = entity.IsGroupingResource,
                HasParentResource = entity.GroupingMissionResourceId.HasValue
            };
        }

        /// <summary>
        /// Returns null when neither the mission resource nor its resource has both coordinates, so
        /// no update is published for a marker without a position. Otherwise, it fills the contract
        /// from the entity, with resource values as fallback.
        /// </summary>
        protected override async Task<INotification?> CreateMarkerUpdatedNotification(MissionResource entity)
        {
          
            var streamInformation = entity.Resource?.StreamInformation;
            bool hasAnyStreamUrl = streamInformation?.Urls?.Any()==true; // Stream ayarlarý var mý ?
            // Telemetry is fetched by the resource's TelemetryId. Without a loaded resource, both
            // the telemetry container and the telemetry contract stay null.
            var telemetryContainer = entity.Resource==null?null: await resourceTelemetryDataService.GetResourceTelemetryData(entity.Resource.TelemetryId);
            var telemetry = entity.Resource==null ? null : resourceTelemetryContractCreator.Create(
                entity.Resource.TelemetryId,
                telemetryContainer?.AlarmState ?? false,
                telemetryContainer?.Roll,
                telemetryContainer?.Pitch,
                telemetryContainer?.Yaw,
                telemetryContainer?.TelemetryDataJson);
            // The null check lets the coordinate fallbacks below use the resource's values. If the
            // mission resource lacks either coordinate, that missing value comes from the
            // resource.
            return (entity.MapLatitude==null||entity.MapLongitude ==null) && (entity.Resource?.MapLongitude==null||entity.Resource?.MapLatitude==null)
                ?null
                :new MissionResourceMarkerUpdated
             {
                    ResourceId = entity.ResourceId,
                    MissionResourceId = entity.Id,
                    MissionId = entity.MissionId,
                    SymbolId = entity.SymbolId ?? await selectableSymbolService.GetDefaultResourceSymbolId(entity.Resource?.ServiceType?? ResourceServicesEnum.Usar),
                    Name = entity.Name,
                    RadioCall = entity.RadioCall,
                    MapLongitude = entity.MapLongitude ?? entity.Resource.MapLongitude!.Value,
                    MapLatitude = entity.MapLatitude ?? entity.Resource.MapLatitude!.Value,
                    TargetMapLatitude = entity.TargetMapLatitude,
                    TargetMapLongitude = entity.TargetMapLongitude,
                    MapAddress = entity.MapAddress ?? entity.Resource.MapAddress,
                    MarkerRotationAngle = entity.MarkerRotationAngle,
                    FMSStatusEnum = entity.InMissionFMSStatusEnum,
                    ActualResourceLeaderCount = entity.ActualResourceLeaderCount ?? (entity.Resource?.NominalResourceLeaderCount ?? 0),
                    ActualGroupLeaderCount = entity.ActualGroupLeaderCount ?? (entity.Resource?.NominalGroupLeaderCount ?? 0),
                    ActualStaffCount = entity.ActualStaffCount ?? (entity.Resource?.NominalStaffCount ?? 0),
                    ActualScbaCount = entity.ActualScbaCount ?? (entity.Resource?.NominalScbaCount ?? 0),
                    SymbolLabel = entity.SymbolLabel,
                    SymbolBrush = entity.SymbolBrush,
                    SiteId = entity.SiteId,
                    OrganogramAreaId = entity.OrganogramAreaId,
                    ResourceMissionStatus = entity.ResourceMissionStatusEnum,                  
                    IsGroupingResource = entity.IsGroupingResource,
                    HasParentResource = entity.GroupingMissionResourceId.HasValue,
                    StreamBasicInformation = new ResourceStreamBasicContract
                {
                    IsSSR = entity.Resource?.IsSSR ?? false,
                    IsStarted = entity.MissionResourceSSRData?.IsSearchStarted ?? false,
                    HasAnyStreamUrl = hasAnyStreamUrl,
                    ResourceId = entity.ResourceId
                },
                    Telemetry = telemetry,
                    ServiceType=entity.Resource.ServiceType,
                    MissionDepartmentStationId=entity.Mission?.MainDepartmentStationId,
                    ResourceDepartmentId= entity.Resource?.DepartmentId,
                    Links = entity.MapLinks,  
                    MapPositionDate = entity.MapPositionDate,
                    MapPositionSource = entity.MapPositionSource
                };
        }

        /// <summary>
        /// Forwards to the base implementation unchanged.
        /// </summary>
        public async Task SendNotification(MissionResource entity)
        {
            await base.SendNotification(entity);
        }
        

    }
}
