/*
 * Plain row describing one action in a mission overview, with who did it, when, and whether it
 * comes from the parent mission.
 */
using System;

namespace DomainServices.Dto.Mission.Messages
{
    public class MissionRelatedOverviewDto
    {
        public string Action { get; set; }
        public string Description { get; set; }
        public string Mission { get; set; }
        public string Role { get; set; }
        public string Person { get; set; }
        public DateTime Timestamp { get; set; }
        public bool IsParentMission { get; set; }

        public string To { get; set; }
        public string From { get; set; }
        public MissionRelatedOverviewDto()
        {
        }
    }
}
