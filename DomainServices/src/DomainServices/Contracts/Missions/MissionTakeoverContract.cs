/*
 * Carries what is needed to take over a mission: the mission, the creating user and departments,
 * the takeover time and an optional map position. MissionIds can hold several ids alongside the
 * single MissionId and stays null until set.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Missions
{
    public class MissionTakeoverContract
    {
        public Guid MissionId { get; set; }
        public Guid CreatorUserId { get; set; }
        public Guid? CreatorDepartmentId { get; set; }
        public Guid? MainDepartmentStationId { get; set; }
        public DateTime TakeoverDate { get; set; }
        public double? MapLongitude { get; set; }
        public double? MapLatitude { get; set; }
        public string MapAddress { get; set; }

        public List<Guid> MissionIds { get; set; }
    }
}
