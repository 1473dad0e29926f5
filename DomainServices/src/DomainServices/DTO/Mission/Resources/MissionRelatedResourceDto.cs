/*
 * Row describing a resource in a mission, with its status, staff and FMS timestamps. It also says
 * whether the row belongs to the parent mission.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Mission.Resources;
using System;

namespace DomainServices.Dto.Mission.Resources
{
    public class MissionRelatedResourceDto
    {
        public Guid MissionId { get; set; }
        public Guid ResourceId { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int? YearId { get; set; }
        public FMSResourceStatusResourceContract FMS { get; set; }
        public ResourceWorkingStatusEnum ResourceWorkingStatusEnum { get; set; }
        public ResourceMissionStatusEnum ResourceMissionStatusEnum { get; set; }
        public ResourceStaffContract Staff { get; set; }
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// Each FMS timestamp is nullable and stays empty for a status the resource never reached.
        /// </summary>
        public DateTime? FMSStatusAlarmed { get; set; }
        public DateTime? FMSStatusMarch { get; set; }
        public DateTime? FMSStatusArrived { get; set; }
        public DateTime? FMSStatusFinished { get; set; }
        public DateTime? FMSStatusStation { get; set; }
        public bool IsParentMission { get; set; }
        public string MissionDispatchNumber { get; set; }

        /// <summary>
        /// Defaults to false unless whoever builds the row sets it.
        /// </summary>
        public bool HasFmsHistory { get; set; } = false;
    }
}
