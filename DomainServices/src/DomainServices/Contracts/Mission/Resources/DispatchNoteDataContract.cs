/*
 * One dispatch note's data: a mission status, a leader flag, an organogram area and the mission
 * resources it lists.
 */
using Common.Enums.EntityEnums;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Resources
{
    public class DispatchNoteDataContract
    {
        public ResourceMissionStatusEnum MissionStatus { get; set; }
        public IEnumerable<DispatchNoteMissionResourceContract> Resources { get; set; } 
        public DispatchNoteOrganogramAreaContract OrganogramArea { get; set; }
        public bool IsLeader { get; set; }
    }
}
