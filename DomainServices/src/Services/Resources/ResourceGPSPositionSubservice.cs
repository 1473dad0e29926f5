/*
 * Applies incoming GPS positions to resources and reads a stored position back. ChangeGPSPosition
 * picks one lookup key in priority order (monitoring id, then resource id, then telemetry id) and
 * routes to a private handler. The monitoring-id handler resolves resource ids and reuses the
 * resource-id handler for each. When the resource sits in an open, active, non-simulation mission
 * and is not marked defective, each matching mission resource and its resource get the new
 * position, a track point, a marker notification, a mediator notification and a synchronization
 * event. Otherwise the resource's own stored position is updated and a marker update with no
 * mission is published; the caller's contract is mutated along the way.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using MediatR;
using System;
using System.Threading.Tasks;
using Framework.DataAccess.DataContext.Repositories;
using Contracts.Mission.Resources;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Mission.Resources.Streams;
using DomainServices.Interfaces.Resources;
using DomainServices.Notifications;
using DomainModel.Enums;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common;
using System.Linq;
using Common.Extensions;
using MissionResourceNotification = Notifications.Grpc.MissionResourceNotification;
using MissionResourceNotificationChangeType = Notifications.Grpc.MissionResourceNotificationChangeType;
using Interfaces.Resources;

namespace Services.Resources
{
    public class ResourceGPSPositionSubservice : IResourceGPSPositionSubservice
    {
        private IResourceSynchronizationSubservice resourceSynchronizationSubservice;
        private IRepository<ResourceDevice> resourceDeviceRepository;
        /// <summary>
        /// Holds the subservice injected as resourcePositionHistorySubservice; it updates a
        /// resource's stored position when no open mission holds the resource.
        /// </summary>
        private Interfaces.Mission.IResourcePositionSubservice resourcePositionSubservice;
        private IMissionResourceMarkerSubservice missionResourceMarkerSubservice;
        private IRepository<MissionResource> missionResourceRepository;
        private IRepository<Resource> resourceRepository;
        /// <summary>
        /// Maps a monitoring id, passed as text, to the resource ids linked to it.
        /// </summary>
        private IResourceDeviceReadingSubservice resourceDeviceReadingSubservice;
        /// <summary>
        /// Receives one track point per mission resource update when both coordinates are non-zero.
        /// </summary>
        private IResourceTrackRecorder resourceTrackRecorder;
        private IMediator mediator;

        public ResourceGPSPositionSubservice(IResourceSynchronizationSubservice resourceSynchronizationSubservice, IRepository<ResourceDevice> resourceDeviceRepository, Interfaces.Mission.IResourcePositionSubservice resourcePositionHistorySubservice, IMissionResourceMarkerSubservice missionResourceMarkerSubservice, IRepository<MissionResource> missionResourceRepository, IRepository<Resource> resourceRepo, IResourceDeviceReadingSubservice resourceDeviceReadingSubservice, IResourceTrackRecorder resourceTrackRecorder, IMediator mediator)
        {
            this.resourceSynchronizationSubservice = resourceSynchronizationSubservice;
            this.resourceDeviceRepository = resourceDeviceRepository;
            this.resourcePositionSubservice = resourcePositionHistorySubservice;
            this.missionResourceMarkerSubservice = missionResourceMarkerSubservice;
            this.missionResourceRepository = missionResourceRepository;
            this.resourceRepository = resourceRepo;
            this.resourceDeviceReadingSubservice = resourceDeviceReadingSubservice;
            this.resourceTrackRecorder = resourceTrackRecorder;
            this.mediator = mediator;
        }
        /// <summary>
        /// Takes the first device whose ResourceId matches and loads its Resource, so the map
        /// coordinates can be copied. Returns null when the resource has no device.
        /// </summary>
        public async Task<ChangeGPSPositionContract> GetGPSPosition(GetGPSPositionContract contract)
        {
            var resourceDevice = await resourceDeviceRepository.GetMany(r => r.ResourceId == contract.ResourceId)
                .Include(r => r.Resource)
                .FirstOrDefaultAsync();

            if (resourceDevice == null)
                return null;

            // The device stores MonitoringId as text, so it is parsed here: "17" becomes 17, while
            // a non-numeric value leaves monitoringId at 0.
            var monitoringId = 0;
            int.TryParse(resourceDevice.MonitoringId, out monitoringId);

            // When the resource has no map position date, its creation date is reported as the
            // time of the position.
            return new ChangeGPSPositionContract
            {
                Latitude = resourceDevice.Resource.MapLatitude.Value,
                Longitude = resourceDevice.Resource.MapLongitude.Value,
                MonitoringId = monitoringId,
                DateModified = resourceDevice.Resource.MapPositionDate ?? resourceDevice.Resource.DateCreated
            };
        }
        /// <summary>
        /// Handles a position keyed by resource id. It is reached from ChangeGPSPosition and, once
        /// per linked resource, from the monitoring-id handler.
        /// </summary>
        private async Task<ResourceUpdateResultEnum> ChangeGpsPositionByResourceId(ChangeGPSPositionContract contract, ResourceDataSourceEnum source)
        {
            // One timestamp, defaulting to now in UTC, is shared by both position setters and the
            // track point so they agree.
            var modified = contract.DateModified ?? DateTime.UtcNow;

            // Arguments go longitude first, then latitude; no address text is attached.
            DomainModel.Common.GeoLocation location = new(contract.Longitude, contract.Latitude, string.Empty);

            // A mission resource matches on ResourceId, or on a non-blank TelemetryId equal to its
            // own or its Resource's telemetry id. It must not be defective, and its mission must
            // have no end date, not be a simulation and be active. Resource is included because
            // the loop updates it too. Several rows can match, such as the same resource in two
            // open missions, and each one is updated.
            var missionResourceResult = await missionResourceRepository.GetMany(r =>
                    r.ResourceWorkingStatusEnum != ResourceWorkingStatusEnum.Defect &&
                    ((contract.ResourceId == r.ResourceId) ||
                    (!contract.TelemetryId.IsNullOrWhiteSpace() && contract.TelemetryId == r.TelemetryId) ||
                    (!contract.TelemetryId.IsNullOrWhiteSpace() && contract.TelemetryId == r.Resource.TelemetryId)) &&
                    r.Mission.EndDate == null && r.Mission.MissionCategory != MissionCategoryEnum.Simulation && r.Mission.IsActive == true)
                    .Include(r => r.Resource)
                    .ToListAsync();

            if (missionResourceResult.Any())
            {
                foreach (var missionResource in missionResourceResult)
                {
                    // The data source is recorded on the mission resource itself as well as passed
                    // to both position setters.
                    missionResource.ChangeSourceEnum = source;
                    missionResource.SetMapPosition(location, source, modified);
                    // The underlying Resource gets the same position, source and timestamp as the
                    // mission resource.
                    missionResource.Resource.SetMapPosition(location, source, modified);

                    // Track points use the raw contract coordinates, not the entity's stored ones.
                    await RecordTrackPointAsync(missionResource, contract, modified, source);

                    // The flag is only ever raised here, never cleared, and the check reads the
                    // mission resource's coordinates after SetMapPosition. Example: latitude 48.1
                    // with longitude 0 leaves IsVisibleOnMap as it was.
                    if (contract.ShowMissionResourceOnMap == true && missionResource.MapLatitude != null && missionResource.MapLongitude != null && (missionResource.MapLatitude != 0 && missionResource.MapLongitude != 0))
                    {
                        //resource is visible on map - show it
                        missionResource.IsVisibleOnMap = true;
                    }

                    // Registers the change with the repository before the three notifications
                    // below go out for this mission resource.
                    missionResourceRepository.Update(missionResource);

                    await missionResourceMarkerSubservice.SendNotification(missionResource);

                    await mediator.Publish(new MissionResourceNotification(missionResource, MissionResourceNotificationChangeType.PositionChanged));

                    // The synchronization event carries the whole contract plus this mission
                    // resource's mission, resource and site ids.
                    await resourceSynchronizationSubservice.PublishChangeResourceDevicePositionEvent(contract, missionResource.MissionId, missionResource.Resource.Id,
                        missionResource.SiteId, source);
                }
            }
            else
            {
                // No open mission holds the resource, so its stored position is updated directly.
                // ResourceId has a value on every route into this method: ChangeGPSPosition checks
                // HasValue, and the monitoring handler assigns it. This update's result becomes
                // the method's return value.
                var positionUpdateResult = await resourcePositionSubservice.UpdateResourcePositionByResourceId(contract.ResourceId.Value, location, source, contract.DateModified);

                // The resource is read after the update, so the marker carries the stored
                // coordinates. If the resource or either coordinate is missing, no marker is
                // published, but the update result is still returned.
                var resource = await resourceRepository.GetMany(r => r.Id == contract.ResourceId.Value).FirstOrDefaultAsync();
                if (resource != null && resource.MapLatitude != null && resource.MapLongitude != null)
                {
                    // Builds a marker for a resource outside any mission. Mission ids, target,
                    // organogram area, telemetry and links are null, status is Available and
                    // rotation is 0. Crew counts copy the nominal counts, and the stream is
                    // reported as not started.
                    MissionResourceMarkerUpdated notification = new()
                    {
                        ResourceId = resource.Id,
                        MissionResourceId = Guid.Empty,
                        MissionId = null,
                        SymbolId = resource.SymbolId,
                        Name = resource.Name,
                        RadioCall = resource.RadioCall,
                        MapLongitude = resource.MapLongitude.Value,
                        MapLatitude = resource.MapLatitude.Value,
                        MapAddress = resource.MapAddress,
                        MapPositionSource = source,
                        MapPositionDate = contract.DateModified ?? DateTime.UtcNow,
                        MarkerRotationAngle = 0,
                        FMSStatusEnum = resource.FMSStatusEnum,
                        ActualResourceLeaderCount = resource.NominalResourceLeaderCount,
                        ActualGroupLeaderCount = resource.NominalGroupLeaderCount,
                        ActualStaffCount = resource.NominalStaffCount,
                        ActualScbaCount = resource.NominalScbaCount,
                        SymbolLabel = resource.SymbolLabel,
                        SymbolBrush = resource.SymbolBrush,
                        SiteId = resource.SiteId,
                        TargetMapLongitude = null,
                        TargetMapLatitude = null,
                        OrganogramAreaId = null,
                        ResourceMissionStatus = ResourceMissionStatusEnum.Available,
                        IsGroupingResource = resource.IsGroupingResource,
                        HasParentResource = resource.GroupingResourceId != null,
                        StreamBasicInformation = resource.StreamInformation == null ? null : new ResourceStreamBasicContract
                        {
                            IsSSR = resource.IsSSR,
                            IsStarted = false,
                            HasAnyStreamUrl = resource.StreamInformation.Urls?.Any() == true,
                            ResourceId = resource.Id
                        },
                        Telemetry = null,
                        MapId = null,
                        AppliesToAllMapTypes = true,
                        MissionDepartmentStationId = null,
                        ResourceDepartmentId = resource.DepartmentId,
                        ServiceType = resource.ServiceType,
                        Links = null
                    };

                    await mediator.Publish(notification);
                }
                // Only the path with no mission passes the position update's result through.
                return positionUpdateResult;
            }
            // The mission path returns Saved whatever the per-resource steps did.
            return ResourceUpdateResultEnum.Saved;
        }

        /// <summary>
        /// The same as the resource-id path, matching the TelemetryId on the mission resource or on
        /// its Resource.
        /// </summary>
        private async Task<ResourceUpdateResultEnum> ChangeGpsPositionByTelemetryId(ChangeGPSPositionContract contract, ResourceDataSourceEnum source)
        {
            // Matching here uses telemetry id alone, with no resource-id alternative and no blank
            // check. ChangeGPSPosition only calls this handler when TelemetryId is not blank.
            var modified = contract.DateModified ?? DateTime.UtcNow;

            DomainModel.Common.GeoLocation location = new(contract.Longitude, contract.Latitude, string.Empty);

            // A row matches when either the mission resource's own telemetry id or its Resource's
            // telemetry id equals the contract's. The defect and open-mission filters are the same
            // as on the resource-id path.
            var missionResourceResult = await missionResourceRepository.GetMany(r =>
                    r.ResourceWorkingStatusEnum != ResourceWorkingStatusEnum.Defect &&
                    (r.TelemetryId == contract.TelemetryId || r.Resource.TelemetryId == contract.TelemetryId) &&
                    r.Mission.EndDate == null && r.Mission.MissionCategory != MissionCategoryEnum.Simulation && r.Mission.IsActive == true)
                    .Include(r => r.Resource)
                    .ToListAsync();

            if (missionResourceResult.Any())
            {
                foreach (var missionResource in missionResourceResult)
                {
                    missionResource.ChangeSourceEnum = source;
                    missionResource.SetMapPosition(location, source, modified);
                    missionResource.Resource.SetMapPosition(location, source, modified);

                    await RecordTrackPointAsync(missionResource, contract, modified, source);

                    if (contract.ShowMissionResourceOnMap == true && missionResource.MapLatitude != null && missionResource.MapLongitude != null && (missionResource.MapLatitude != 0 && missionResource.MapLongitude != 0))
                    {
                        //resource is visible on map - show it
                        missionResource.IsVisibleOnMap = true;
                    }

                    missionResourceRepository.Update(missionResource);

                    await missionResourceMarkerSubservice.SendNotification(missionResource);

                    await mediator.Publish(new MissionResourceNotification(missionResource, MissionResourceNotificationChangeType.PositionChanged));

                    // This is the same event as on the resource-id path, with an extra false
                    // argument whose effect lies inside the synchronization subservice.
                    await resourceSynchronizationSubservice.PublishChangeResourceDevicePositionEvent(contract, missionResource.MissionId, missionResource.Resource.Id,
                        missionResource.SiteId, source, false);
                }
            }
            else
            {
                // As on the resource-id path, the stored position is updated and the resource is
                // read again, so the marker shows the new coordinates. An unknown telemetry id is
                // left unchanged and still returns Success.
                var resource = await resourceRepository.GetMany(r => r.TelemetryId == contract.TelemetryId).FirstOrDefaultAsync();
                // If several resources share the telemetry id, only the first one returned is
                // updated. With none, execution falls through to return Saved.
                if (resource != null)
                {
                    var positionUpdateResult = await resourcePositionSubservice.UpdateResourcePositionByResourceId(resource.Id, location, source, contract.DateModified);
                    // The resource is read again by id, so the marker below uses the coordinates
                    // as the update stored them.
                    resource = await resourceRepository.GetMany(r => r.Id == resource.Id).FirstOrDefaultAsync();

                    MissionResourceMarkerUpdated notification = new()
                    {
                        ResourceId = resource.Id,
                        MissionResourceId = Guid.Empty,
                        MissionId = null,
                        SymbolId = resource.SymbolId,
                        Name = resource.Name,
                        RadioCall = resource.RadioCall,
                        MapLongitude = resource.MapLongitude.Value,
                        MapLatitude = resource.MapLatitude.Value,
                        MapAddress = resource.MapAddress,
                        MapPositionSource = source,
                        MapPositionDate = contract.DateModified ?? DateTime.UtcNow,
                        MarkerRotationAngle = 0,
                        FMSStatusEnum = resource.FMSStatusEnum,
                        ActualResourceLeaderCount = resource.NominalResourceLeaderCount,
                        ActualGroupLeaderCount = resource.NominalGroupLeaderCount,
                        ActualStaffCount = resource.NominalStaffCount,
                        ActualScbaCount = resource.NominalScbaCount,
                        SymbolLabel = resource.SymbolLabel,
                        SymbolBrush = resource.SymbolBrush,
                        SiteId = resource.SiteId,
                        TargetMapLongitude = null,
                        TargetMapLatitude = null,
                        OrganogramAreaId = null,
                        ResourceMissionStatus = ResourceMissionStatusEnum.Available,
                        IsGroupingResource = resource.IsGroupingResource,
                        HasParentResource = resource.GroupingResourceId != null,
                        StreamBasicInformation = resource.StreamInformation == null ? null : new ResourceStreamBasicContract
                        {
                            IsSSR = resource.IsSSR,
                            IsStarted = false,
                            HasAnyStreamUrl = resource.StreamInformation.Urls?.Any() == true,
                            ResourceId = resource.Id
                        },
                        Telemetry = null,
                        MapId = null,
                        AppliesToAllMapTypes = true,
                        MissionDepartmentStationId = null,
                        ResourceDepartmentId = resource.DepartmentId,
                        ServiceType = resource.ServiceType,
                        Links = null
                    };

                    await mediator.Publish(notification);

                    // As on the resource-id path, the position update's result is returned only
                    // when no open mission matched and a resource was found.
                    return positionUpdateResult;
                }
            }
            return ResourceUpdateResultEnum.Saved;
        }

        private async Task<ResourceUpdateResultEnum> ChangeGpsPositionByMonitoringId(ChangeGPSPositionContract contract, ResourceDataSourceEnum source)
        {
            // The integer monitoring id is converted to its decimal text for the lookup; every
            // linked resource id comes back in All.
            var resourceIds = await resourceDeviceReadingSubservice.GetResourceIdByMonitoringId(contract.MonitoringId.ToString());
            // Returns NoResourceWithMonitoringId when no resource is linked to the id.
            if (resourceIds.All.Count == 0)
            {
                return ResourceUpdateResultEnum.NoResourceWithMonitoringId;
            }

            foreach (var resourceId in resourceIds.All)
            {
                // This overwrites the caller's contract on each pass, so after the loop it carries
                // the last resource id. Example: ids A and B give two calls, the second with
                // ResourceId = B. Per-resource results are discarded, and Saved is returned.
                contract.ResourceId = resourceId;
                await ChangeGpsPositionByResourceId(contract, source);
            }
            return ResourceUpdateResultEnum.Saved;
        }

        /// <summary>
        /// Skips the track point when either coordinate is exactly 0, for example latitude 0 with
        /// longitude 13.4. Otherwise it records the site, resource, mission resource and mission
        /// ids with the contract's coordinates and timestamp.
        /// </summary>
        private Task RecordTrackPointAsync(MissionResource missionResource, ChangeGPSPositionContract contract, DateTime modified, ResourceDataSourceEnum source)
        {
            if (contract.Latitude == 0 || contract.Longitude == 0)
                return Task.CompletedTask;

            return resourceTrackRecorder.RecordAsync(
                missionResource.SiteId,
                missionResource.ResourceId,
                missionResource.Id,
                missionResource.MissionId,
                contract.Latitude,
                contract.Longitude,
                modified,
                source);
        }

        /// <summary>
        /// Dispatches on the first key present: MonitoringId, then ResourceId, then a non-blank
        /// TelemetryId. A contract carrying both a monitoring id and a resource id goes by
        /// monitoring id. With none of the three, NoMonitoringIdValue is returned.
        /// </summary>
        public async Task<ResourceUpdateResultEnum> ChangeGPSPosition(ChangeGPSPositionContract contract, ResourceDataSourceEnum source, bool ignorePermissions = false)
        {
            // Overrides whatever the caller sent, so any position arriving through this method can
            // make a mission resource visible on the map.
            contract.ShowMissionResourceOnMap = true;

            if (contract.MonitoringId.HasValue)
            {
                return await ChangeGpsPositionByMonitoringId(contract, source);
            }
            else if (contract.ResourceId.HasValue)
            {
                return await ChangeGpsPositionByResourceId(contract, source);
            }
            else if (!contract.TelemetryId.IsNullOrWhiteSpace())
            {
                return await ChangeGpsPositionByTelemetryId(contract, source);
            }

            return ResourceUpdateResultEnum.NoMonitoringIdValue;
        }
    }
}
