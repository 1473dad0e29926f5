/*
 * Describes a group of resources in a mission, with fields much like a single mission resource:
 * name, mission and working status, service type, radio details, map position, FMS status with
 * timestamps, crew counts and identifiers. Validation relies on the Required, Range and
 * EnumValidator attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.MissionResource
{
    public class MissionResourceGroupRestApiContract: MissionComponentRestApiContract
    {
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// The status and service enums are non-nullable, so Required always passes for them;
        /// ServiceType is required here, although it is optional on a single mission resource.
        /// </summary>
        [Required]
        [EnumValidator]
        public ResourceMissionStatusEnum ResourceMissionStatusEnum { get; set; }

        [Required]
        [EnumValidator]
        public ResourceWorkingStatusEnum ResourceWorkingStatusEnum { get; set; }

        [Required]
        [EnumValidator]
        public RestApiResourceServicesEnum ServiceType { get; set; }
        
        public string Information { get; set; }
        public string Station { get; set; }
        public string RadioChannel { get; set; }
        public string RadioCall { get; set; }
        public string OPTA { get; set; }
        public DateTime? MapPositionTimestamp { get; set; }
        /// <summary>
        /// Range is inclusive and skips null: a latitude of -90 passes and -91 fails.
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
        public string LicensePlate { get; set; }
        public Guid? MissionId { get; set; }
        /// <summary>
        /// The actual counts are nullable, so a missing count stays null rather than reading as
        /// zero.
        /// </summary>
        public int? ActualGroupLeaderCount { get; set; }
        public int? ActualStaffCount { get; set; }
        public int? ActualResourceLeaderCount { get; set; }
        public int? ActualScbaCount { get; set; }
        public string HomeStation { get; set; }
    }
}
