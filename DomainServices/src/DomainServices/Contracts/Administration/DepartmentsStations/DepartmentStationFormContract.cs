/*
 * Supplies the lookup data a department station form needs: role definitions, Active Directory
 * groups and email secure socket options; the group list is settable only inside this assembly.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Contracts.Administration.DepartmentsStations;

public class DepartmentStationFormContract
{
    public IEnumerable<DepartmentStationRoleDefinition> RoleDefinitions { get; set; }
    public IList<ActiveDirectoryGroupInfoDto> ActiveDirectoryGroups { get; internal set; }
    public IList<EnumContract<EmailSecureSocketOptionEnum>> SecureSocketOptions { get; set; }
}
