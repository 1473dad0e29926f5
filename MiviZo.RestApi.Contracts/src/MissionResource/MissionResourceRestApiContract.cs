/*
 * Describes one resource deployed in a mission: name and abbreviation, mission and working status,
 * service type, radio data, current and target map positions, FMS status with timestamps, actual
 * and maximum crew counts, grouping, organogram area, station, devices and contact details. Checks
 * come from DataAnnotations (Required, Range) and EnumValidator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.MissionResource
{
    public class MissionResourceRestApiContract : MissionComponentRestApiContract
    {
        [Required]
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        /// <summary>
        /// Both status enums are non-nullable, so Required always passes for them; ServiceType is
        /// nullable here and may be omitted.
        /// </summary>
        [Required]
        [EnumValidator]
        public ResourceMissionStatusEnum ResourceMissionStatusEnum { get; set; }

        [Required]
        [EnumValidator]
        public ResourceWorkingStatusEnum ResourceWorkingStatusEnum { get; set; }

        [EnumValidator]
        public RestApiResourceServicesEnum? ServiceType { get; set; }

        public string Information { get; set; }
        public string RadioChannel { get; set; }
        public string RadioCall { get; set; }
        public string OPTA { get; set; }
        public DateTime? MapPositionTimestamp { get; set; }
        /// <summary>
        /// Range bounds are inclusive and a null value skips the check: a latitude of 90 passes and
        /// 90.01 fails.
        /// </summary>
        [Range(-90, 90)]
        public double? MapLatitude { get; set; }
        [Range(-180, 180)]
        public double? MapLongitude { get; set; }
        public string MapAddress { get; set; }
        public DateTime? FMSStatusTimestamp { get; set; }
        [EnumValidator]
        public FMSResourceStatusEnum? FMSStatus { get; set; }
        public string ResourceType { get; set; }
        public string MonitoringId { get; set; }
        public Guid? ResourceId { get; set; }
        public Guid? MissionId { get; set; }
        /// <summary>
        /// The actual and max counts are separate nullable values; no attribute keeps actual within
        /// max, so an actual of 5 with a max of 4 passes validation.
        /// </summary>
        public int? ActualGroupLeaderCount { get; set; }
        public int? ActualStaffCount { get; set; }
        public int? ActualResourceLeaderCount { get; set; }
        public int? ActualScbaCount { get; set; }
        public int? MaxGroupLeaderCount { get; set; }
        public int? MaxStaffCount { get; set; }
        public int? MaxResourceLeaderCount { get; set; }
        public int? MaxScbaCount { get; set; }
        public Guid? GroupingMissionResourceId { get; set; }
        public bool IsGroupLeadingResource { get; set; }
        public Guid? SymbolId { get; set; }
        public bool? IsSingleMissionResource { get; set; }
        public string Station { get; set; }
        public string HomeStation { get; set; }
        public string LicensePlate { get; set; }
        /// <summary>
        /// The target coordinates are declared longitude first, and they carry the same inclusive
        /// ranges as the current position.
        /// </summary>
        [Range(-180, 180)]
        public double? TargetMapLongitude { get; set; }
        [Range(-90, 90)]
        public double? TargetMapLatitude { get; set; }
        public DateTime? TargetMapPositionDate { get; set; }
        public DateTime? PlannedArrivalDateTime { get; set; }
        public DateTime? AlarmDate { get; set; }
        public bool IsExternal { get; set; }
        /// <summary>
        /// OrganogramAreaId and OrganogramAreaExternalId are both optional, and nothing here
        /// requires them to refer to the same area.
        /// </summary>
        public Guid? OrganogramAreaId { get; set; }
        public string OrganogramAreaExternalId { get; set; }
        public bool IsOrganogramAreaLeadingResource { get; set; }
        public string TelemetryId { get; set; }
        public Guid? DepartmentStationId { get; set; }
        public bool IsDoctorResource { get; set; }
        public bool IsTransportResource { get; set; }
        public string MissionAssignmentCode { get; set; }
        /// <summary>
        /// Devices has no validation attribute, so it may be null or empty.
        /// </summary>
        public List<ResourceDeviceRestApiContract> Devices { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        /// <summary>
        /// These four FMS timestamps share their names with MissionResourceFMSRestApiContract,
        /// which also has FMSStatusAlarmed.
        /// </summary>
        public DateTime? FMSStatusArrived { get; set; }
        public DateTime? FMSStatusFinished { get; set; }
        public DateTime? FMSStatusMarch { get; set; }
        public DateTime? FMSStatusStation { get; set; }
    }
}
