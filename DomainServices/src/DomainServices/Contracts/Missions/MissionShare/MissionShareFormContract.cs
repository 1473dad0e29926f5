/*
 * Data for a mission share form: the departments to choose from, the share value for each
 * department, and an optional main department station.
 */
using System.Collections.Generic;
using DomainServices.Contracts.Administration.Roles;
using System;

namespace DomainServices.Contracts.Missions.MissionShare
{
    public class MissionShareFormContract
    {
        public List<DepartmentsContract> Departments { get; set; }
        public List<MissionShareDepartmentValueContract> DepartmentValues { get; set; }
        public Guid? MainDepartmentStationId { get; set; }
    }
}
