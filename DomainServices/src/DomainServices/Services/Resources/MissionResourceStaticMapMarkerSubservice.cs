/*
 * Keeps the per-map static marker positions of a resource within a mission and publishes MediatR
 * notifications about them. An update loads the mission resource with its resource, stream URLs,
 * its position for the requested map, SSR data and mission. It then creates or revises that
 * position and saves it with the mission resource in one transaction. After that it publishes a
 * marker-updated notification built from the saved state plus current telemetry. Deletes are soft:
 * matching positions get a delete date, are hidden and have their location cleared, and a deleted
 * notification goes out only when the caller asks; visibility changes publish nothing.
 */
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Symbols;
using DomainServices.Notifications;
using DomainServices.Settings.AppSettings;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Resources;

/// <summary>
/// Keeps no state of its own between calls; each public method reads and writes through the
/// injected repositories, and the update path alone uses a transaction.
/// </summary>
internal class MissionResourceStaticMapMarkerSubservice : IMissionResourceStaticMapMarkerSubservice
{
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IRepository<MissionResourceStaticMapPosition> missionResourceStaticMapPositionRepository;
    /// <summary>
    /// Supplies the transaction scope that groups the position write and the mission resource write
    /// in UpdateMissionResourceStaticMapMarkerPosition.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IMediator mediator;
    private readonly IResourceTelemetryDataService resourceTelemetryDataService;
    private readonly IResourceTelemetryContractCreator resourceTelemetryContractCreator;
    private readonly IAppSettingsProvider appSettingsProvider;
    private readonly ISelectableSymbolService selectableSymbolService;

    public MissionResourceStaticMapMarkerSubservice(
        IRepository<MissionResource> missionResourceRepository,
        IRepository<MissionResourceStaticMapPosition> missionResourceStaticMapPositionRepository,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IMediator mediator,
        IResourceTelemetryDataService resourceTelemetryDataService,
        IResourceTelemetryContractCreator resourceTelemetryContractCreator,
        IAppSettingsProvider appSettingsProvider,
        ISelectableSymbolService selectableSymbolService)
    {
        this.missionResourceRepository = missionResourceRepository;
        this.missionResourceStaticMapPositionRepository = missionResourceStaticMapPositionRepository;
        this.dataContextProvider = dataContextProvider;
        this.mediator = mediator;
        this.resourceTelemetryDataService = resourceTelemetryDataService;
        this.resourceTelemetryContractCreator = resourceTelemetryContractCreator;
        this.appSettingsProvider = appSettingsProvider;
        this.selectableSymbolService = selectableSymbolService;
    }

    /// <summary>
    /// Returns without any write or notification when dto.MapId is null or when no undeleted
    /// mission resource matches dto.Id and missionId. When dateModified is omitted, one UtcNow
    /// value is taken and stamped on both the position and the mission resource. mapPositionSource
    /// is only passed on to SetMapPosition.
    /// </summary>
    public async Task UpdateMissionResourceStaticMapMarkerPosition(UpdateResourceMarkerDto dto, Guid missionId, DateTime? dateModified = null, ResourceDataSourceEnum mapPositionSource = ResourceDataSourceEnum.Telemetry)
    {
        if (dto.MapId != null)
        {
            // The filtered Include loads only positions for dto.MapId, and it does not filter on
            // DeleteDate, so a soft-deleted position for that map is loaded too.
            // SingleOrDefaultAsync throws if more than one undeleted mission resource matches the
            // resource and mission.
            var missionResource = await missionResourceRepository.GetMany(x => x.ResourceId == dto.Id &&
                                                                         x.MissionId == missionId &&
                                                                         x.DeleteDate == null)
    .Include(x => x.Resource)
    .ThenInclude(x => x.StreamInformation)
    .ThenInclude(x => x.Urls)
    .Include(x => x.MissionResourceStaticMapMarkerPositions.Where(x => x.MapId == dto.MapId))
    .Include(x => x.MissionResourceSSRData)
    .Include(x => x.Mission)
    .SingleOrDefaultAsync();
            if (missionResource != null)
            {
                var modifiedDate = dateModified ?? DateTime.UtcNow;

                // At most the position for this one map is loaded, so this picks it or yields null
                // when the resource has never had a marker on this map.
                var mapPosition = missionResource.MissionResourceStaticMapMarkerPositions.FirstOrDefault();
                var mapPositionExists = mapPosition != null;
                // The marker is made visible only when this GeoLocation reports IsComplete, so an
                // update with missing coordinates stores a hidden marker rather than skipping the
                // write.
                var geoLocation = new GeoLocation(dto.MapLongitude, dto.MapLatitude, dto.MapAddress);

                if (!mapPositionExists)
                {
                    mapPosition = new MissionResourceStaticMapPosition
                    {
                        DateModified = modifiedDate,
                        MapId = dto.MapId.Value,
                        MarkerRotationAngle = dto.MarkerRotationAngle,
                        MissionResourceId = missionResource.Id,
                        IsVisibleOnMap = geoLocation.IsComplete,
                        DeleteDate = null,
                    };
                }
                else
                {
                    mapPosition.DateModified = modifiedDate;
                    mapPosition.MarkerRotationAngle = dto.MarkerRotationAngle;
                    mapPosition.IsVisibleOnMap = geoLocation.IsComplete;
                    // Clearing DeleteDate revives a position that was soft-deleted earlier,
                    // because the query above also returns deleted rows.
                    mapPosition.DeleteDate = null;
                }
                // Runs for both the new and the existing position; the notification below reads
                // the longitude and latitude that this call stores.
                mapPosition.SetMapPosition(geoLocation, modifiedDate, mapPositionSource);
                missionResource.DateModified = modifiedDate;

                // The position add or update and the mission resource update are committed
                // together, and CommitAsync is reached only after both writes succeed.
                using (var transaction = dataContextProvider.CreateTransactionScope())
                {
                    // mapPositionExists, captured before the branch above, decides between
                    // inserting the new entity and updating the loaded one.
                    if (!mapPositionExists)
                        await missionResourceStaticMapPositionRepository.AddAsync(mapPosition);
                    else
                        await missionResourceStaticMapPositionRepository.UpdateAsync(mapPosition);

                    await missionResourceRepository.UpdateAsync(missionResource);
                    await transaction.CommitAsync();
                }

                // The notification is built and published only after the commit, so handlers see
                // the saved state; it needs Resource, StreamInformation and Mission from the
                // Includes above.
                var notification = await GetUpdateNotification(missionResource, mapPosition);
                await SendNotification(notification);
            }
        }
    }

    /// <summary>
    /// Soft-deletes the positions for one map, including ones already deleted, whose delete date is
    /// then overwritten. When asked, it notifies with this mapId and AppliesToAllMapTypes false.
    /// </summary>
    public async Task DeleteMissionResourceStaticMapMarker(MissionResource missionResource, Guid mapId, DateTime? dateDeleted = null, bool sendNotification = false)
    {
        var markers = await missionResourceStaticMapPositionRepository.GetMany(x => x.MissionResourceId == missionResource.Id && x.MapId == mapId).ToListAsync();
        var modifiedDate = dateDeleted ?? DateTime.UtcNow;
        await DeleteMissionResourceStaticMapMarkers(markers, modifiedDate);
        if (sendNotification)
        {
            var notification = GetDeleteNotification(missionResource, mapId, false);
            await SendNotification(notification);
        }
    }

    /// <summary>
    /// Same as the single-map delete but across every map of the mission resource; the notification
    /// carries a null MapId with AppliesToAllMapTypes true so receivers clear the marker on all
    /// maps.
    /// </summary>
    public async Task DeleteAllMissionResourceStaticMapMarkers(MissionResource missionResource, DateTime? dateDeleted = null, bool sendNotification = false)
    {
        var markers = await missionResourceStaticMapPositionRepository.GetMany(x => x.MissionResourceId == missionResource.Id).ToListAsync();
        var modifiedDate = dateDeleted ?? DateTime.UtcNow;
        await DeleteMissionResourceStaticMapMarkers(markers, modifiedDate);
        if (sendNotification)
        {
            var notification = GetDeleteNotification(missionResource, null, true);
            await SendNotification(notification);
        }
    }

    /// <summary>
    /// Sets the flag on every position of the resource on every map, soft-deleted ones included,
    /// and publishes no notification. No positions means no write at all.
    /// </summary>
    public async Task ChangeMissionMarkerStaticMapMarkerVisibility(MissionResource missionResource, bool isVisible)
    {
        var markers = await missionResourceStaticMapPositionRepository.GetMany(x => x.MissionResourceId == missionResource.Id).ToListAsync();
        if (!markers.Any())
            return;

        foreach (var marker in markers)
        {
            marker.IsVisibleOnMap = isVisible;
        }

        await missionResourceStaticMapPositionRepository.UpdateRangeAsync(markers);
    }

    /// <summary>
    /// Shared soft delete: the rows stay, with DeleteDate and DateModified set to the same time,
    /// hidden, and their location reset to GeoLocation.Empty. An empty list skips the repository
    /// call.
    /// </summary>
    private async Task DeleteMissionResourceStaticMapMarkers(IEnumerable<MissionResourceStaticMapPosition> markers, DateTime dateDeleted)
    {
        if (!markers.Any())
            return;

        foreach (var marker in markers)
        {
            marker.DeleteDate = dateDeleted;
            marker.DateModified = dateDeleted;
            marker.IsVisibleOnMap = false;
            marker.SetMapPosition(GeoLocation.Empty);
        }
        await missionResourceStaticMapPositionRepository.UpdateRangeAsync(markers);
    }

    /// <summary>
    /// Assembles the marker-updated payload from the loaded mission resource, the saved position
    /// and a fresh telemetry lookup.
    /// </summary>
    private async Task<MissionResourceMarkerUpdated> GetUpdateNotification(MissionResource missionResource, MissionResourceStaticMapPosition staticMapPosition)
    {
        // True only when StreamInformation and Urls are both present and Urls has at least one
        // entry; a missing link yields false instead of an exception.
        var hasAnyStreamUrl = missionResource.Resource.StreamInformation?.Urls?.Any() == true;
        // Missing telemetry data is tolerated: alarm state becomes false and roll, pitch, yaw and
        // the JSON become null.
        var telemetryData = await resourceTelemetryDataService.GetResourceTelemetryData(missionResource.Resource.TelemetryId);
        var telemetry = resourceTelemetryContractCreator.Create(
                telemetryId: missionResource.Resource.TelemetryId,
                hasAlarmState: telemetryData?.AlarmState ?? false,
                roll: telemetryData?.Roll,
                pitch: telemetryData?.Pitch,
                yaw: telemetryData?.Yaw,
                telemetryDataJson: telemetryData?.TelemetryDataJson);
        // A mission-specific symbol wins; otherwise the default symbol for the resource's service
        // type is fetched.
        var symbolId = missionResource.SymbolId ?? await selectableSymbolService.GetDefaultResourceSymbolId(missionResource.Resource.ServiceType);

        // Each Actual count falls back to the resource's nominal count, e.g. ActualStaffCount null
        // with NominalStaffCount 6 sends 6. Target coordinates are always null, and
        // AppliesToAllMapTypes is false because the update concerns one map.
        var notification = new MissionResourceMarkerUpdated()
        {
            ResourceId = missionResource.ResourceId,
            MissionResourceId = missionResource.Id,
            MissionId = missionResource.MissionId,
            SymbolId = symbolId,
            Name = missionResource.Name,
            RadioCall = missionResource.RadioCall,
            MapLongitude = staticMapPosition.MapLongitude!.Value,
            MapLatitude = staticMapPosition.MapLatitude!.Value,
            TargetMapLatitude = null,
            TargetMapLongitude = null,
            MapAddress = staticMapPosition.MapAddress,
            MarkerRotationAngle = staticMapPosition.MarkerRotationAngle,
            FMSStatusEnum = missionResource.InMissionFMSStatusEnum,
            ActualResourceLeaderCount = missionResource.ActualResourceLeaderCount ?? missionResource.Resource.NominalResourceLeaderCount,
            ActualGroupLeaderCount = missionResource.ActualGroupLeaderCount ?? missionResource.Resource.NominalGroupLeaderCount,
            ActualStaffCount = missionResource.ActualStaffCount ?? missionResource.Resource.NominalStaffCount,
            ActualScbaCount = missionResource.ActualScbaCount ?? missionResource.Resource.NominalScbaCount,
            SymbolLabel = missionResource.SymbolLabel,
            SymbolBrush = missionResource.SymbolBrush,
            SiteId = missionResource.SiteId,
            OrganogramAreaId = missionResource.OrganogramAreaId,
            ResourceMissionStatus = missionResource.ResourceMissionStatusEnum,
            IsGroupingResource = missionResource.IsGroupingResource,
            HasParentResource = missionResource.GroupingMissionResourceId != null,
            StreamBasicInformation = new DomainServices.Contracts.Mission.Resources.Streams.ResourceStreamBasicContract
            {
                IsSSR = missionResource.Resource.IsSSR,
                IsStarted = missionResource.MissionResourceSSRData?.IsSearchStarted ?? false,
                HasAnyStreamUrl = hasAnyStreamUrl,
                ResourceId = missionResource.ResourceId
            },
            Telemetry = telemetry,
            MapId = staticMapPosition.MapId,
            AppliesToAllMapTypes = false,
            ServiceType = missionResource.Resource.ServiceType,
            MissionDepartmentStationId = missionResource.Mission.MainDepartmentStationId,
            ResourceDepartmentId = missionResource.Resource.DepartmentId
        };
        return notification;
    }

    /// <summary>
    /// Builds the deleted payload purely from the mission resource; mapId is null exactly when
    /// appliesToAllMapTypes is true in both callers.
    /// </summary>
    private static MissionResourceMarkerDeleted GetDeleteNotification(MissionResource missionResource, Guid? mapId, bool appliesToAllMapTypes)
    {
        var notification = new MissionResourceMarkerDeleted()
        {
            ResourceId = missionResource.ResourceId,
            MissionId = missionResource.MissionId,
            SiteId = missionResource.SiteId,
            IsGroupingResource = missionResource.IsGroupingResource,
            HasParentResource = missionResource.GroupingMissionResourceId != null,
            MapId = mapId,
            AppliesToAllMapTypes = appliesToAllMapTypes
        };
        return notification;
    }

    /// <summary>
    /// MediatR Publish hands the notification to every registered handler for its type, and the
    /// awaiting caller continues once publishing completes.
    /// </summary>
    private async Task SendNotification(INotification notification)
    {
        await mediator.Publish(notification);
    }
}
