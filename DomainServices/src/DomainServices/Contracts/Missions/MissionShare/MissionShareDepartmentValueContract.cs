/*
 * Adds an optional organogram area to DepartmentShareValueContract for mission sharing.
 */
using System;
using Contracts.Common;

namespace DomainServices.Contracts.Missions.MissionShare
{
    public class MissionShareDepartmentValueContract : DepartmentShareValueContract
    { 
        public Guid? OrganogramAreaId { get; set; }
    }
}
