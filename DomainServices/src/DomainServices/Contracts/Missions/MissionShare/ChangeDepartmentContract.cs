/*
 * Names a mission and the department station it should move to.
 */
using System;

namespace DomainServices.Contracts.Missions.MissionShare
{
    public class ChangeDepartmentContract
    {
        public Guid MissionId { get; set; }

        public Guid NewDepartmentStationId { get; set; }
    }
}
