/*
 * Projects a stored mission resource and its master resource into the edit view, filling the
 * inherited ResourceContract fields and the mission-only lists. Mission values are preferred where
 * the code chooses, with the master resource as fallback, and the activity duration is computed
 * from the current UTC time at construction.
 */
using Common;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Mission.Resources
{
    public class EditResourceContract : ResourceContract
    {
        public List<ResourceDeviceContract> Devices { get; set; }
        public bool IsSingleMissionResource { get; set; }
        public List<MissionResourcePersonnelContract> Personnel { get; set; }
        public List<MissionResourceGroupMemberContract> Members { get; set; }
        public ResourceCrewSizeContract NominalResourceCrewSize { get; set; }
        public Guid ResourceId { get; set; }
        public Guid? AwareMappingId { get; set; }

        /// <summary>
        /// Both entities are dereferenced and must be non-null; the device, personnel and member
        /// lists are kept as the passed references.
        /// </summary>
        public EditResourceContract(MissionResource missionResource, Resource resource, List<ResourceDeviceContract> devices, List<MissionResourcePersonnelContract> personnel, List<MissionResourceGroupMemberContract> members)
        {
            ResourceId = missionResource.ResourceId;
            Id = missionResource.Id;
            MissionStatus = missionResource.ResourceMissionStatusEnum;
            WorkingStatus = missionResource.ResourceWorkingStatusEnum;
            // Stays null when the mission resource has no radio channel.
            RadioChannel = missionResource.RadioChannel?.Id;
            Symbol = missionResource.SymbolId;
            OrganogramArea = missionResource.OrganogramAreaId;
            Name = missionResource.Name;
            Mobile = missionResource.Mobile;
            Phone = missionResource.Phone;
            Email = missionResource.Email;
            // A grouping resource takes each mission-level maximum and falls back to the master
            // resource's nominal count when that maximum is null; any other resource always uses
            // the nominal counts. For example a group with MaxStaffCount null and
            // NominalStaffCount 6 gets 6, and with MaxStaffCount 8 gets 8.
            NominalResourceCrewSize = new ResourceCrewSizeContract
            {
                GroupLeaderCount = (resource.IsGroupingResource ? missionResource.MaxGroupLeaderCount : resource.NominalGroupLeaderCount) ?? resource.NominalGroupLeaderCount,
                SCBACount = (resource.IsGroupingResource ? missionResource.MaxScbaCount : resource.NominalScbaCount) ?? resource.NominalScbaCount,
                StaffCount = (resource.IsGroupingResource ? missionResource.MaxStaffCount : resource.NominalStaffCount) ?? resource.NominalStaffCount,
                ResourceLeaderCount = (resource.IsGroupingResource ? missionResource.MaxResourceLeaderCount : resource.NominalResourceLeaderCount) ?? resource.NominalResourceLeaderCount
            };

            // Uses the mission's own radio call unless IsNullOrEmpty holds for it, then the master
            // resource's.
            RadioCall = missionResource.RadioCall.IsNullOrEmpty() ? resource.RadioCall : missionResource.RadioCall;
            ResourceType = missionResource.ResourceTypeId;
            FMSStatus = missionResource.InMissionFMSStatusEnum;
            ServiceType = resource.ServiceType;
            Devices = devices;
            IsGroupingResource = resource.IsGroupingResource;
            IsSingleMissionResource = resource.IsSingleMissionResource;
            DistrictId = missionResource.DistrictId;
            Location = new LocationContract(missionResource.MapLatitude, missionResource.MapLongitude, missionResource.MapAddress);
            Personnel = personnel;
            Information = missionResource.Information;
            Members = members;
            IsDoctorResource = missionResource.IsDoctorResource;
            IsTransportResource = missionResource.IsTransportResource;
            PlannedArrivalTime = ResourceDateTimeHelper.GetPlannedArrivalDateTime(missionResource.PlannedArrivalTime);
            IsOrganogramAreaLeadingResource = missionResource.IsOrganogramAreaLeadingResource;
            TelemetryId = missionResource.TelemetryId;
            AwareMappingId = missionResource.AwareMappingId;
            IsExternal = resource.IsExternal;

            // The actual crew is set only when at least one actual count is recorded, with
            // unrecorded counts shown as zero; with none recorded, ResourceCrewSize is not
            // assigned here.
            if (
                missionResource.ActualGroupLeaderCount != null ||
                missionResource.ActualScbaCount != null ||
                missionResource.ActualStaffCount != null ||
                missionResource.ActualResourceLeaderCount != null
                )
            {
                ResourceCrewSize = new ActualResourceCrewSizeContract
                {
                    GroupLeaderCount = missionResource.ActualGroupLeaderCount ?? 0,
                    SCBACount = missionResource.ActualScbaCount ?? 0,
                    StaffCount = missionResource.ActualStaffCount ?? 0,
                    ResourceLeaderCount = missionResource.ActualResourceLeaderCount ?? 0,
                };
            }

            // Minutes of activity: elapsed time since the start, minus the stored break duration
            // in ticks, minus the time since an open break began, floored and clamped at zero;
            // zero when there is no start. Started 90 minutes ago, with 20 minutes of past breaks
            // and a break open for 10 minutes, gives 60.
            ActivityDurationInMinutes = missionResource.MissionActivityStartDate.HasValue ?
            Math.Max(0, (int)Math.Floor(
                DateTime.UtcNow
                .Subtract(missionResource.MissionActivityStartDate.Value)
                .Subtract(TimeSpan.FromTicks(missionResource.MissionActivityBreakDuration ?? 0))
                .Subtract(missionResource.MissionActivityBreakStart == null ? TimeSpan.Zero : DateTime.UtcNow.Subtract(missionResource.MissionActivityBreakStart.Value)).TotalMinutes)) : 0;
        }
    }
}
