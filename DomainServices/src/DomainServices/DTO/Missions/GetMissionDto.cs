/*
 * Read model for a single mission. It holds dispatch, alarm, location, state and priority data,
 * together with related resources and child missions. It has no logic of its own. Properties with
 * internal setters, such as the creator, station name, address parts, description, object data and
 * share status, can only be assigned by code inside this assembly. Callers outside it can only
 * read them.
 */
using System;
using System.Collections.Generic;

using Common.Enums.EntityEnums;
using Common.Enums;

using DomainModel.Entitites;

using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Dto.Mission.Resources;

using Contracts.Missions;

namespace DomainServices.Dto.Missions
{
    public class GetMissionDto
    {
        public Guid Id { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? YearId { get; set; }
        public string DispatchNumber { get; set; }
        public string AlarmKeyword { get; set; }
        public string AlarmDefinition { get; set; }
        public string AlarmDetail { get; set; }
        public MissionTypeEnum MissionType { get; set; }
        public MissionCategoryEnum MissionCategory { get; set; }
        public MissionMapVisibleTypeEnum MissionMapVisibleType { get; set; }
        public bool IsLocked { get; set; }
        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        public string MapAddress { get; set; }
        public string Creator { get; internal set; }
        /// <summary>
        /// The station id can be set publicly, while the matching station name has an internal
        /// setter.
        /// </summary>
        public Guid? MainDepartmentStationId { get; set; }
        public string MainDepartmentStation { get; internal set; }
        public string Street { get; internal set; }
        public string StreetNumber { get; internal set; }
        public string City { get; internal set; }
        public string PostCode { get; internal set; }
        public string District { get; internal set; }
        public string AdditionalInformation { get; internal set; }
        public string ObjectName { get; internal set; }
        public string ObjectId { get; internal set; }
        public string Description { get; internal set; }
        /// <summary>
        /// There is no initializer, so RelatedResources and ChildMissions are null until assigned.
        /// </summary>
        public IList<MissionRelatedResourceDto> RelatedResources { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsElsTakenover { get; set; }
        [Obsolete("use MissionState instead")]
        public EnumImageContract<MissionShareStatusEnum> ShareStatus { get; internal set; }
        public MissionStateEnum MissionState { get; set; }
        /// <summary>
        /// This list holds mission entities directly rather than DTOs, unlike the list DTO, whose
        /// children are list DTOs.
        /// </summary>
        public List<DomainModel.Entitites.Mission> ChildMissions { get; set; }
        public string County { get; set; }
        public Guid? ParentMissionId { get; set; }
        public MissionPriorityContract Priority { get; set; }
    }
}
