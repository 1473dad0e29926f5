/*
 * Department option for the organogram form: id, name and abbreviation.
 */
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramFormDepartmentContract
    {
        public Guid DepartmentId { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
    }
}
