/*
 * Row model for mission lists. It holds dispatch, alarm, location, audit and state fields, plus
 * flags and icons for display. ChildMissions holds further GetMissionListDto instances, so a list
 * can be built as a tree of parent missions and sub-missions. Properties with internal setters,
 * including creator data, dates, address parts, priority and both state values, can only be
 * written inside this assembly. Nothing here ties isParentMission, isSubMission and isMission to
 * ChildMissions or ParentMissionId, so the code that builds a row must set them consistently.
 */
using System;
using System.Collections.Generic;

using Common.Enums.EntityEnums;
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;
using Contracts.Missions;

namespace DomainServices.Dto.Missions
{
    public class GetMissionListDto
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
        public string HistoryInformation { get; internal set; }
        public DateTime? UpdateDate { get; internal set; }
        public Guid CreatorUserId { get; internal set; }
        public Guid? MainDepartmentStationId { get; set; }
        public string MainDepartmentStation { get; internal set; }
        public string Street { get; internal set; }
        public string StreetNumber { get; internal set; }
        public string City { get; internal set; }
        public string PostCode { get; internal set; }
        public string District { get; internal set; }
        public MissionPriorityContract Priority { get; internal set; }
        public bool IsDeleted { get; set; }
        public bool IsElsTakenover { get; set; }
        public bool CanShare { get; set; }
        [Obsolete("use MissionState instead")]
        public EnumImageContract<MissionShareStatusForUIEnum> ShareStatus { get; internal set; }
        public DateTime? SimulationStartDate { get; set; }
        public DateTime DateCreated { get; internal set; }
        public DateTime DateModified { get; internal set; }
        public MissionStateEnum MissionState { get; internal set; }
        /// <summary>
        /// This is a second value of the same enum type as MissionState. It has its own internal
        /// setter and is assigned separately.
        /// </summary>
        public MissionStateEnum MissionDetailedState { get; internal set; }
        public Guid? ParentMissionId { get; set; }
        /// <summary>
        /// There is no initializer, so this is null until assigned, and a leaf row may leave it
        /// that way.
        /// </summary>
        public List<GetMissionListDto> ChildMissions { get; set; }
        public bool isParentMission { get; set; }
        public bool isSubMission { get; set; }
        public bool isMission { get; set; }
        public EnumImageContract<MissionStateEnum> StateIcon { get; set; }
        public IEnumerable<MissionStateHistoryContract> MissionStateHistories { get; set; }
        public Role MissionCreatorRole { get; set; }
        public string Description { get; set; }
        public string ConnectIdentifier { get; set; }
        public BraneMex.Enums.AgentTypeEnum? AgentType { get; set; }
        public ElsMissionTypeEnum? ElsMissionType { get; set; }
        /// <summary>
        /// This holds an entity reference, not a DTO.
        /// </summary>
        public OrganogramArea MissionAsOrganogramArea { get; set; }
    }
}
