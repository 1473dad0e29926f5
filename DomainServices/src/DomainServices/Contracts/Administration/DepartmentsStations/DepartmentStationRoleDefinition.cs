/*
 * Describes one role a department station can be given, by id, name and short description.
 */
using System;

namespace DomainServices.Contracts.Administration.DepartmentsStations
{
    public class DepartmentStationRoleDefinition
    {
        public string ShortDescription { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
