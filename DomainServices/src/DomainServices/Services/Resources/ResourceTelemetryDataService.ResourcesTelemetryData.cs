/*
 * Builds display rows for a caller-supplied set of mission resources, each paired with any
 * telemetry record that shares its telemetry id. The mission-resource query is left-joined to the
 * telemetry repository and projected into an anonymous shape that ToListAsync runs as a database
 * query. The materialized rows are then mapped in memory into GetResourceDto, which adds the
 * planned arrival time helper call and the nested stream DTO. The whole call runs inside a shared
 * data context scope. The caller's query is only composed and executed here, so any filters the
 * caller applied carry into the single query that runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Microsoft.EntityFrameworkCore;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Dto.Resources.Streams;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Resources;
using DomainServices.Services.Resources;
using Framework.DataAccess.DataContext.Repositories;
using MimeKit;
using NLog;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Synchronization.Administration;


namespace DomainServices.Services.Resources;

public partial class ResourceTelemetryDataService : IResourceTelemetryDataService,
    ISynchronizedAdministrativeEntityService<ResourceTelemetryDataContract, ResourceTelemetryDataContract, ListIdsContract>,
    IAddableEntityService<ResourceTelemetryDataContract>,
    IEditableEntityService<ResourceTelemetryDataContract>
{
    #region Public methods

    /// <summary>
    /// Gets all resources telemetry data
    /// </summary>
    public async Task<List<GetResourceDto>> GetResourcesTelemetryData(IQueryable<MissionResource> missionResources)
    {
        // `using var` keeps the scope alive until the method returns, which is after the awaited
        // ToListAsync below. The query built from the repository therefore executes while the
        // scope is still open.
        using var scope = dataContextProvider.CreateSharedDataContextScope();

        // GroupJoin followed by SelectMany over DefaultIfEmpty forms a left outer join: each
        // mission resource yields one row per telemetry record sharing its TelemetryId, or one row
        // with telemetryData null when none matches, so a resource with two matching records
        // appears twice. For unmatched rows the alarm state becomes false, the JSON an empty
        // string and roll, pitch and yaw null. Nominal counts prefer the mission resource's Max
        // value only for grouping resources: with IsGroupingResource true, MaxStaffCount null and
        // Resource.NominalStaffCount 9, NominalStaffCount is 9; with MaxStaffCount 6 it is 6;
        // non-grouping resources always take the resource's nominal value.
        var dto = missionResources
            .GroupJoin(resourceTelemetryDataRepository.GetAll(),
                missionResource => missionResource.TelemetryId,
                telemetryData => telemetryData.TelemetryId,
                (missionResource, joinedTelemetryData) => new { missionResource, joinedTelemetryData })
            .SelectMany(telemetry => telemetry.joinedTelemetryData.DefaultIfEmpty(), (mRes, telemetryData) => new
            {
                Id = mRes.missionResource.Id,
                LatestCommunicationDateWithDevice = mRes.missionResource.LatestCommunicationDateWithDevice,
                LatestResourceDeviceMonitoringId = mRes.missionResource.LatestResourceDeviceMonitoringId,
                RadioCall = mRes.missionResource.RadioCall,
                RadioChannel = mRes.missionResource.RadioChannel != null ? mRes.missionResource.RadioChannel.Name : String.Empty,
                Date = mRes.missionResource.DateModified,
                FMSStatusEnum = mRes.missionResource.InMissionFMSStatusEnum,
                FMSStatusDate = mRes.missionResource.InMissionFMSStatusDate,
                Name = mRes.missionResource.Name,
                ResourceMissionStatus = mRes.missionResource.ResourceMissionStatusEnum,
                OrganogramAreaName = mRes.missionResource.OrganogramArea != null ? mRes.missionResource.OrganogramArea.Name : String.Empty,
                OrganogramAreaAbbreviation = mRes.missionResource.OrganogramArea != null ? mRes.missionResource.OrganogramArea.Abbreviation : String.Empty,
                AreaId = mRes.missionResource.OrganogramAreaId,
                ActualGroupLeaderCount = mRes.missionResource.ActualGroupLeaderCount,
                ActualStaffCount = mRes.missionResource.ActualStaffCount,
                ActualResourceLeaderCount = mRes.missionResource.ActualResourceLeaderCount,
                ActualScbaCount = mRes.missionResource.ActualScbaCount,
                NominalGroupLeaderCount = mRes.missionResource.IsGroupingResource ? mRes.missionResource.MaxGroupLeaderCount ?? mRes.missionResource.Resource.NominalGroupLeaderCount : mRes.missionResource.Resource.NominalGroupLeaderCount,
                NominalStaffCount = mRes.missionResource.IsGroupingResource ? mRes.missionResource.MaxStaffCount ?? mRes.missionResource.Resource.NominalStaffCount : mRes.missionResource.Resource.NominalStaffCount,
                NominalResourceLeaderCount = mRes.missionResource.IsGroupingResource ? mRes.missionResource.MaxResourceLeaderCount ?? mRes.missionResource.Resource.NominalResourceLeaderCount : mRes.missionResource.Resource.NominalResourceLeaderCount,
                NominalScbaCount = mRes.missionResource.IsGroupingResource ? mRes.missionResource.MaxScbaCount ?? mRes.missionResource.Resource.NominalScbaCount : mRes.missionResource.Resource.NominalScbaCount,
                ResourceWorkingStatus = mRes.missionResource.ResourceWorkingStatusEnum,
                ResourceWorkingStatusEnumDate = mRes.missionResource.ResourceWorkingStatusEnumDate,
                ServiceType = mRes.missionResource.Resource.ServiceType,
                IsOrganogramLeadingResource = mRes.missionResource.IsOrganogramAreaLeadingResource,
                MissionActivityDuration = mRes.missionResource.MissionActivityDuration,
                MissionActivityBreakDuration = mRes.missionResource.MissionActivityBreakDuration,
                MissionActivityStartDate = mRes.missionResource.MissionActivityStartDate,
                MaxMissionTimeInMinutes = mRes.missionResource.MaxMissionTimeInMinutes,
                IsSingleMissionResource = mRes.missionResource.Resource.IsSingleMissionResource,
                IsGroupingResource = mRes.missionResource.IsGroupingResource,
                ResourceId = mRes.missionResource.ResourceId,
                IsExternal = mRes.missionResource.Resource.IsExternal,
                IsSSR = mRes.missionResource.Resource.IsSSR,
                TelemetryId = mRes.missionResource.TelemetryId,
                HasAnyStreamUrl = mRes.missionResource.Resource.StreamInformation.Urls.Any(x => !String.IsNullOrWhiteSpace(x.Url) || !x.VideoStreamUrl.Name.StartsWith("MACS")),
                IsStreamSSR = mRes.missionResource.Resource.IsSSR,
                IsStreamStarted = mRes.missionResource.MissionResourceSSRData != null && mRes.missionResource.MissionResourceSSRData.IsSearchStarted,
                TelemetryDataAlarmState = telemetryData != null && telemetryData.AlarmState,
                TelemetryDataJson = telemetryData == null ? String.Empty : telemetryData.TelemetryDataJson,
                TelemetryDataRoll = telemetryData == null ? null : telemetryData.Roll,
                TelemetryDataPitch = telemetryData == null ? null : telemetryData.Pitch,
                TelemetryDataYaw = telemetryData == null ? null : telemetryData.Yaw,
                PlannedArrivalTime = mRes.missionResource.PlannedArrivalTime,
                MissionId = mRes.missionResource.MissionId,
                MissionYearId = mRes.missionResource.Mission.YearId,
                MissionDispatchNumber = mRes.missionResource.Mission.DispatchNumber,
                MissionStartDate = mRes.missionResource.Mission.StartDate,
                IsParentMission = mRes.missionResource.Mission.ChildMissions != null && mRes.missionResource.Mission.ChildMissions.Count > 0
            });

        // The anonymous rows are materialized first and then copied into GetResourceDto in memory,
        // where the planned arrival time goes through ResourceDateTimeHelper and the three stream
        // fields are grouped into a ResourceStreamBasicDto. HasAnyStreamUrl is true when any
        // stream URL entry has a non-blank Url or a video stream name not starting with "MACS".
        // IsStarted needs SSR data to be present with a search started. AlarmState arrives as
        // HasAlarmState, and IsParentMission is true only for a mission with at least one child.
        // Null and empty defaults set in the query pass through unchanged. No ordering is applied,
        // so list order is whatever the database returns.
        return (await dto.ToListAsync()).Select(x => new GetResourceDto
        {
            Id = x.Id,
            RadioCall = x.RadioCall,
            RadioChannel = x.RadioChannel,
            Date = x.Date,
            FMSStatusEnum = x.FMSStatusEnum,
            FMSStatusDate = x.FMSStatusDate,
            Name = x.Name,
            LatestCommunicationDateWithDevice = x.LatestCommunicationDateWithDevice,
            LatestResourceDeviceMonitoringId = x.LatestResourceDeviceMonitoringId,
            ResourceMissionStatus = x.ResourceMissionStatus,
            OrganogramAreaName = x.OrganogramAreaName,
            OrganogramAreaAbbreviation = x.OrganogramAreaAbbreviation,
            AreaId = x.AreaId,
            ActualGroupLeaderCount = x.ActualGroupLeaderCount,
            ActualStaffCount = x.ActualStaffCount,
            ActualResourceLeaderCount = x.ActualResourceLeaderCount,
            ActualScbaCount = x.ActualScbaCount,
            NominalGroupLeaderCount = x.NominalGroupLeaderCount,
            NominalStaffCount = x.NominalStaffCount,
            NominalResourceLeaderCount = x.NominalResourceLeaderCount,
            NominalScbaCount = x.NominalScbaCount,
            ResourceWorkingStatus = x.ResourceWorkingStatus,
            ResourceWorkingStatusEnumDate = x.ResourceWorkingStatusEnumDate,
            ServiceType = x.ServiceType,
            IsOrganogramLeadingResource = x.IsOrganogramLeadingResource,
            MissionActivityDuration = x.MissionActivityDuration,
            MissionActivityBreakDuration = x.MissionActivityBreakDuration,
            MissionActivityStartDate = x.MissionActivityStartDate,
            MaxMissionTimeInMinutes = x.MaxMissionTimeInMinutes,
            IsSingleMissionResource = x.IsSingleMissionResource,
            IsGroupingResource = x.IsGroupingResource,
            ResourceId = x.ResourceId,
            IsExternal = x.IsExternal,
            IsSSR = x.IsSSR,
            TelemetryId = x.TelemetryId,
            PlannedArrivalDateTime = ResourceDateTimeHelper.GetPlannedArrivalDateTime(x.PlannedArrivalTime),
            StreamBasicInformation = new ResourceStreamBasicDto
            {
                IsSSR = x.IsStreamSSR,
                IsStarted = x.IsStreamStarted,
                HasAnyStreamUrl = x.HasAnyStreamUrl
            },
            HasAlarmState = x.TelemetryDataAlarmState,
            TelemetryDataJson = x.TelemetryDataJson,
            Roll = x.TelemetryDataRoll,
            Pitch = x.TelemetryDataPitch,
            Yaw = x.TelemetryDataYaw,
            MissionId = x.MissionId,
            MissionYearId = x.MissionYearId,
            MissionDispatchNumber = x.MissionDispatchNumber,
            MissionStartDate = x.MissionStartDate,
            IsParentMission = x.IsParentMission
        }).ToList();
    }
    #endregion
}
