/*
 * A submitted share form: the mission id and the share value chosen for each department.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Missions.MissionShare
{
    public class MissionShareFormInputContract
    {
        public Guid MissionId { get; set; }
        public IList<MissionShareDepartmentValueContract> DepartmentValues { get; set; }
    }
}
