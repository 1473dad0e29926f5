/*
 * Share status of a mission for one department station, optionally tied to an organogram area.
 */
using Common.Enums.EntityEnums;
using System;


namespace DomainServices.Contracts.Missions.MissionShare
{
    public class MissionDepartmentsShareStatusContract
    {
        public Guid DepartmentStationId { get; set; }
        public Guid? OrganogramAreaId { get; set; }

        public MissionShareStatusEnum Status { get; set; }
    }
}
