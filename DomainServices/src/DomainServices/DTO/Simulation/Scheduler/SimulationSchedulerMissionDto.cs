/*
 * Scheduler view of a mission: its id, optional start and end dates and its mission category.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Dto.Simulation.Scheduler
{
    public class SimulationSchedulerMissionDto
    {
        public Guid Id { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public MissionCategoryEnum MissionCategory { get; set; }
    }
}
