/*
 * Carries a mission: external and internal numbering, start and end dates, alarm keyword texts,
 * type, category and state, address and map position, lock status, parent mission, leading
 * resource and simulation settings. Field checks rely on DataAnnotations, with Required, Range on
 * the coordinates, and EnumValidator on the enum fields.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Validators;
using BraneMex.Enums;
using Common.Enums.EntityEnums;
using System;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Mission
{
    public class MissionRestApiContract : MissionComponentRestApiContract
    {
        public int? ExternalYear { get; set; }
        public int? ExternalYearId { get; set; }
        public int? YearId { get; set; }
        public string DispatchNumber { get; set; }
        /// <summary>
        /// Required cannot fail for a non-nullable DateTime; an unsent StartDate keeps
        /// DateTime.MinValue.
        /// </summary>
        [Required]
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string AlarmKeyword { get; set; }
        public string AlarmDefinition { get; set; }
        public string AlarmDetail { get; set; }
        public string Description { get; set; }
        [EnumValidator]
        public MissionTypeEnum? MissionType { get; set; }
        /// <summary>
        /// MissionCategory and MissionState are non-nullable enums, so Required alone always passes
        /// for them.
        /// </summary>
        [Required]
        [EnumValidator]
        public MissionCategoryEnum MissionCategory { get; set; }
        public DateTime? DeleteDate { get; set; }
        public string ObjectName { get; set; }
        public string ObjectId { get; set; }
        /// <summary>
        /// Range bounds are inclusive and a null value is not checked: 90 and null pass, while 90.5
        /// fails.
        /// </summary>
        [Range(-90, 90)]
        public double? MapLatitude { get; set; }
        /// <summary>
        /// The same rule holds for longitude: -180 passes and -180.1 fails.
        /// </summary>
        [Range(-180, 180)]
        public double? MapLongitude { get; set; }
        public string MapAddress { get; set; }
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string DistrictName { get; set; }
        public Guid? MainDepartmentStationId { get; set; }
        public bool IsLocked { get; set; }
        public DateTime? LockDate { get; set; }
        public string LockedByUser { get; set; }
        public bool IsElsTakenover { get; set; }
        public string Region { get; set; }
        public string Municipality { get; set; }
        public string Country { get; set; }
        public string County { get; set; }
        public Guid? ParentMissionId { get; set; }
        public string AdditionalInformation { get; set; }
        [Required]
        [EnumValidator]
        public MissionStateEnum MissionState { get; set; }
        public string ReporterContactPerson { get; set; }
        public string PriorityName { get; set; }
        public Guid? LeadingResourceId { get; set; }
        public string RIC { get; set; }
        /// <summary>
        /// The simulation start, duration hours and duration days are separate nullable values;
        /// nothing in this class combines or checks them together.
        /// </summary>
        public DateTime? SimulationStartDate { get; set; }
        public int? SimulationDurationHours { get; set; }
        public int? SimulationDurationDays { get; set; }
        public string ConnectIdentifier { get; set; }
        public AgentTypeEnum? AgentType { get; set; }
        public ElsMissionTypeEnum? ElsMissionType { get; set; }
        public bool ResetToEls { get; set; } = false;
    }
}
