/*
 * Reports where an email address is used; IsUsed is true when used globally or by any department,
 * so Departments must stay non-null.
 */
using System.Collections.Generic;
using DomainServices.Contracts.Administration.Roles;

namespace DomainServices.Contracts.Administration.DepartmentsStations
{
    public class EmailAddressUsageContract
    {
        public bool IsUsedGlobally { get; set; }
        public bool IsUsed => IsUsedGlobally || Departments.Count > 0;
        public List<BaseDepartmentContract> Departments { get; set; } = new();
    }
}
