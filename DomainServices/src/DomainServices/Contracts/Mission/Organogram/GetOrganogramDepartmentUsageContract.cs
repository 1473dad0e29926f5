/*
 * Pairs a department id with the organogram area using it, if any.
 */
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramDepartmentUsageContract
    {
        public Guid DepartmentId { get; set; }
        public Guid? OrganogramAreaId { get; set; }
    }
}
