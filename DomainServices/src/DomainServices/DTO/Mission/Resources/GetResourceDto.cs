/*
 * Flattens a mission resource into the detailed resource view. The view combines the resource's
 * own state, its nominal counts from the linked Resource, and mission identity values. Alarm
 * state, stream presence, orientation angles and telemetry JSON are not read from the entity; the
 * caller supplies them. The parameterless constructor lets the object be filled property by
 * property instead.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Dto.Resources.Streams;
using System;

namespace DomainServices.Dto.Mission.Resources
{
    public class GetResourceDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
        public string RadioCall { get; set; }
        public string RadioChannel { get; set; }

        /// <summary>
        /// Actual counts are nullable because the mission resource may not have them. Nominal
        /// counts always come from the linked Resource.
        /// </summary>
        public int? ActualResourceLeaderCount { get; set; }
        public int? ActualGroupLeaderCount { get; set; }
        public int? ActualStaffCount { get; set; }
        public int? ActualScbaCount { get; set; }
        public int NominalResourceLeaderCount { get; set; }
        public int NominalGroupLeaderCount { get; set; }
        public int NominalStaffCount { get; set; }
        public int NominalScbaCount { get; set; }

        public string OrganogramAreaName { get; set; }
        public string OrganogramAreaAbbreviation { get; set; }

        public bool IsOrganogramLeadingResource { get; set; }
        public Guid? AreaId { get; set; }

        public DateTime Date { get; set; }

        public ResourceWorkingStatusEnum ResourceWorkingStatus { get; set; }
        public FMSResourceStatusEnum? FMSStatusEnum { get; set; }
        public DateTime? FMSStatusDate { get; set; }

        public ResourceServicesEnum ServiceType { get; set; }

        /// <summary>
        /// Only code in the same assembly can set this, because the setter is internal.
        /// </summary>
        public ResourceMissionStatusEnum ResourceMissionStatus { get; internal set; }
        /// <summary>
        /// Neither constructor sets ResourceHealthStatus, IsFavourite or Victims; they keep their
        /// defaults until assigned.
        /// </summary>
        public ResourceHealthStatusEnum? ResourceHealthStatus { get; set; }

        public long? MissionActivityDuration { get; set; }
        public long? MissionActivityBreakDuration { get; set; }
        public DateTime? MissionActivityStartDate { get; set; }
        public int? MaxMissionTimeInMinutes { get; set; }

        public bool IsSingleMissionResource { get; set; }
        public bool IsGroupingResource { get; set; }

        public string Victims { get; set; }

        public Guid ResourceId { get; set; }
        public bool IsExternal { get; set; }
        public bool IsSSR { get; set; }

        public ResourceStreamBasicDto StreamBasicInformation { get; set; }

        public string TelemetryId { get; set; }

        public DateTime? ResourceWorkingStatusEnumDate { get; set; }

        public bool IsFavourite { get; set; }
        public bool HasAlarmState { get; set; }

        public string TelemetryDataJson { get; set; }

        public double? Roll { get; set; }
        public double? Pitch { get; set; }
        public double? Yaw { get; set; }
        public DateTime? PlannedArrivalDateTime { get; set; }

        public Guid? MissionId { get; set; }
        public int? MissionYearId { get; set; }
        public string MissionDispatchNumber { get; set; }
        public DateTime MissionStartDate { get; set; }
        public bool IsParentMission { get; set; }

        public DateTime? LatestCommunicationDateWithDevice { get; set; }
        public string LatestResourceDeviceMonitoringId { get; set; }

        public GetResourceDto()
        { }

        /// <summary>
        /// resource.Resource and resource.Mission are dereferenced without checks, so both must be
        /// loaded. OrganogramArea, RadioChannel, MissionResourceSSRData and ChildMissions may be
        /// null.
        /// </summary>
        public GetResourceDto(MissionResource resource, bool hasAlarmState, bool hasAnyStreamUrl,
            double? roll, double? pitch, double? yaw, string telemetryDataJson)
        {
            Id = resource.Id;

            LatestCommunicationDateWithDevice = resource.LatestCommunicationDateWithDevice;
            LatestResourceDeviceMonitoringId = resource.LatestResourceDeviceMonitoringId;

            RadioCall = resource.RadioCall;
            // Missing radio channel becomes an empty string, not null.
            RadioChannel = resource.RadioChannel?.Name ?? string.Empty;
            Date = resource.DateModified;
            FMSStatusEnum = resource.InMissionFMSStatusEnum;
            FMSStatusDate = resource.InMissionFMSStatusDate;
            Name = resource.Name;
            ResourceMissionStatus = resource.ResourceMissionStatusEnum;
            OrganogramAreaName = resource.OrganogramArea?.Name;
            OrganogramAreaAbbreviation = resource.OrganogramArea?.Abbreviation;
            AreaId = resource.OrganogramAreaId;
            ActualGroupLeaderCount = resource.ActualGroupLeaderCount;
            ActualStaffCount = resource.ActualStaffCount;
            ActualResourceLeaderCount = resource.ActualResourceLeaderCount;
            ActualScbaCount = resource.ActualScbaCount;
            NominalGroupLeaderCount = resource.Resource.NominalGroupLeaderCount;
            NominalStaffCount = resource.Resource.NominalStaffCount;
            NominalResourceLeaderCount = resource.Resource.NominalResourceLeaderCount;
            NominalScbaCount = resource.Resource.NominalScbaCount;
            ResourceWorkingStatus = resource.ResourceWorkingStatusEnum;
            ResourceWorkingStatusEnumDate = resource.ResourceWorkingStatusEnumDate;
            ServiceType = resource.Resource.ServiceType;
            IsOrganogramLeadingResource = resource.IsOrganogramAreaLeadingResource;
            MissionActivityDuration = resource.MissionActivityDuration;
            MissionActivityBreakDuration = resource.MissionActivityBreakDuration;
            MissionActivityStartDate = resource.MissionActivityStartDate;
            MaxMissionTimeInMinutes = resource.MaxMissionTimeInMinutes;
            IsSingleMissionResource = resource.Resource.IsSingleMissionResource;
            IsGroupingResource = resource.IsGroupingResource;
            ResourceId = resource.ResourceId;
            IsExternal = resource.Resource.IsExternal;
            IsSSR = resource.Resource.IsSSR;
            TelemetryId = resource.Resource.TelemetryId;
            // The helper converts the stored planned arrival value into the exposed date and time.
            PlannedArrivalDateTime = ResourceDateTimeHelper.GetPlannedArrivalDateTime(resource.PlannedArrivalTime);

            // IsStarted is true only when SSR data exists and its search has started.
            // HasAnyStreamUrl is taken from the caller unchanged.
            StreamBasicInformation = new()
            {
                IsSSR = resource.Resource.IsSSR,
                IsStarted = resource.MissionResourceSSRData != null && resource.MissionResourceSSRData.IsSearchStarted,
                HasAnyStreamUrl = hasAnyStreamUrl
            };

            HasAlarmState = hasAlarmState;
            TelemetryDataJson = telemetryDataJson;

            // Orientation angles are passed through exactly as the caller supplies them, including
            // null.
            Roll = roll;
            Pitch = pitch;
            Yaw = yaw;

            MissionId = resource.MissionId;
            MissionYearId = resource.Mission.YearId;
            MissionStartDate = resource.Mission.StartDate;
            MissionDispatchNumber = resource.Mission.DispatchNumber;
            // A null ChildMissions makes the comparison false. For example, null gives false, 0
            // gives false and 2 gives true.
            IsParentMission = resource.Mission.ChildMissions?.Count > 0;
        }
    }
}
